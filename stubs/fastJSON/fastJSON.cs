// Stands in for the fastJSON library (namespace fastJSON). src/ imports the namespace but calls nothing
// in it, so it holds only a placeholder that keeps the namespace in being.
namespace fastJSON
{
    internal static class Placeholder
    {
    }
}
