// Placeholder for the Facebook SDK for Unity (sign-in), which cannot be had here. InAppController
// names this namespace and calls none of its members; a namespace exists only with a type in it.
namespace Facebook.Unity
{
    public static class FB { }
}
