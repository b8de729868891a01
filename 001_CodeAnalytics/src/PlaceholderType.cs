/*
 * Declares an empty public class in the CodeAnalytics namespace.
 */
namespace CodeAnalytics;

public class PlaceholderType
{
    
}
