// Namespace CustomLitJson: GamePacket.cs opens it with `using` only.
namespace CustomLitJson
{
    internal static class NamespaceAnchor { }
}
