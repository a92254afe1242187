// Placeholders for StedySoft namespaces that the sources name only in `using` lines; each needs one public type
// so the namespace exists in the stub assembly's metadata.
namespace StedySoft.SenseSDK.DrawingCE.SenseUITypes { public static class SenseUITypesPlaceholder { } }
namespace StedySoft.SenseSDK.UITheme { public static class UIThemePlaceholder { } }
namespace StedySoft.SenseSDK.Controls { public static class ControlsPlaceholder { } }
namespace StedySoft.SenseSDK.Utilities { public static class UtilitiesPlaceholder { } }
namespace StedySoft.SenseSDK.ControlsCE.SenseAPIs { public static class ControlsCESenseAPIsPlaceholder { } }
namespace StedySoft.SenseSDK.Controls.SenseAPIs { public static class ControlsSenseAPIsPlaceholder { } }
namespace StedySoft.SenseSDK.Hardware { public static class HardwarePlaceholder { } }
namespace StedySoft.SenseSDK.XmlSerialization { public static class XmlSerializationPlaceholder { } }
namespace StedySoft.SenseSDK.SenseDrawing { public static class SenseDrawingPlaceholder { } }
namespace StedySoft.Managed.PocketOutlook { public static class ManagedPocketOutlookPlaceholder { } }
namespace StedySoft.Managed.CMWP { public static class ManagedCMWPPlaceholder { } }
