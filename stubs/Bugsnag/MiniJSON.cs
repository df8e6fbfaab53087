// Stands in for the MiniJSON copy in the Bugsnag SDK (namespace Bugsnag.MiniJSON). src/ imports the
// namespace but calls nothing in it, so it holds only a placeholder that keeps the namespace in being.
namespace Bugsnag.MiniJSON
{
    internal static class Placeholder
    {
    }
}
