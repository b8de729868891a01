/*
 * Declares an empty sealed analyzer class with no members or behavior.
 */
namespace DevUI.Dependencies;

public sealed class DependencyFieldAnalyzer
{
}
