/* Stand-in for Windows CE's coredll.dll (device power, cursor and drawing calls).
   Built by the build as libcoredll.so next to each program; Mono finds it for "coredll.dll".
   Each entry keeps its call's contract (it reports success) and does nothing else. */
#include <stdint.h>

int PowerPolicyNotify(int dwMessage, int onOrOff) { return 1; }

intptr_t SetCursor(intptr_t hCursor) { return 0; }

intptr_t SetPowerRequirement(const void *pvDevice, int DeviceState, int DeviceFlags, intptr_t pvSystemState, int StateFlags) { return 1; }

/* AlphaBlend (the About screen's fade on an HTC HD2): copies a block of the source DC onto the destination DC with
   the constant alpha of the BlendFunction. Under Mono the "DCs" that Graphics.GetHdc hands out are libgdiplus
   graphics handles, not GDI device contexts, so nothing can be drawn through them here: the call keeps its contract
   (nonzero = success) and leaves the destination as it is, i.e. the credits scroll without the faded top block. */
typedef struct { uint8_t BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;

int AlphaBlend(intptr_t hdcDest, int xDest, int yDest, int cxDest, int cyDest,
               intptr_t hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BLENDFUNCTION blendFunction) { return 1; }
