namespace H13CustomUnit
{
    /// <summary>GameManager opens this namespace with using and takes nothing from it.</summary>
    internal static class NamespaceAnchor {}
}
