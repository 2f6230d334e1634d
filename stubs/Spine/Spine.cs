// Stand-in for the Spine runtime: only the namespaces that project files import (no Spine type is used).
namespace Spine.Unity
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Spine.Unity.Modules
{
    internal static class NamespacePlaceholder
    {
    }
}
