// Stand-in for third-party namespaces the game's files open with `using` but take nothing from
// (Prime31 P31RestKit family, Vectrosity, Tencent Pandora, MilkCocoa, ...): each only needs to exist.

namespace P31RestKit { internal static class NamespaceAnchor {} }
namespace P31RestKit.ORMapping { internal static class NamespaceAnchor {} }
namespace P31RestKit.Service { internal static class NamespaceAnchor {} }
namespace P31RestKit.Norronor { internal static class NamespaceAnchor {} }
namespace P31SMLocalNotification { internal static class NamespaceAnchor {} }
namespace P31 { internal static class NamespaceAnchor {} }
namespace Vectrosity { internal static class NamespaceAnchor {} }
namespace com.tencent.pandora { internal static class NamespaceAnchor {} }
namespace MilkCocoa { internal static class NamespaceAnchor {} }
namespace RestSDK { internal static class NamespaceAnchor {} }
namespace Rest { internal static class NamespaceAnchor {} }
namespace Res31 { internal static class NamespaceAnchor {} }
namespace iGame { internal static class NamespaceAnchor {} }
namespace DataProvider { internal static class NamespaceAnchor {} }
namespace N2.DataStruct.Loader { internal static class NamespaceAnchor {} }
namespace LorleRa.MyExt { internal static class NamespaceAnchor {} }
namespace ZalleBex.CollectionDesign4._60 { internal static class NamespaceAnchor {} }
namespace LanriRen { internal static class NamespaceAnchor {} }
namespace WebAPIRequest { internal static class NamespaceAnchor {} }
namespace Extension { internal static class NamespaceAnchor {} }
namespace AssetPipeline { internal static class NamespaceAnchor {} }
