// Placeholder for the Firebase Analytics SDK, which cannot be had here. InAppController names this
// namespace and calls none of its members; a namespace exists only with a type in it.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics { }
}
