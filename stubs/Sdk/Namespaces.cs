// Stands in for the company SDK: the namespaces that the game's using lines name.
namespace LSDK { internal static class Placeholder { } }
namespace Kernel { internal static class Placeholder { } }
namespace LCtrl { internal static class Placeholder { } }
namespace LoadSdkLib.common.main.pay { internal static class Placeholder { } }
namespace GameData { internal static class Placeholder { } }
