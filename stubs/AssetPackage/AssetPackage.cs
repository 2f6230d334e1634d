// Stand-in for the AssetPackage library: only the namespace that a project file imports (nothing of it is used).
namespace AssetPackage
{
    internal static class NamespacePlaceholder
    {
    }
}
