/* Stand-in for Windows CE's coredll.dll (device power, cursor and drawing calls).
   Built by the build as libcoredll.so next to each program; Mono finds it for "coredll.dll".
   Each entry keeps its call's contract (it reports success) and does nothing else. */
#include <stdint.h>

int PowerPolicyNotify(int dwMessage, int onOrOff) { return 1; }

intptr_t SetCursor(intptr_t hCursor) { return 0; }

intptr_t SetPowerRequirement(const void *pvDevice, int DeviceState, int DeviceFlags, intptr_t pvSystemState, int StateFlags) { return 1; }
