// Stands in for the Ghost.Utils and Ghost.ScenesUtils helper namespaces imported by src/UIPlot*.cs.
// Nothing in them is called, so each holds only a placeholder that keeps the namespace in being.
namespace Ghost.Utils
{
    internal static class Placeholder
    {
    }
}

namespace Ghost.ScenesUtils
{
    internal static class Placeholder
    {
    }
}
