// Placeholder for Unity's in-app purchase SDK (billing), which cannot be had here. InAppController
// names these namespaces and calls none of their members; a namespace exists only with a type in it.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing { }
}

namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator { }
}
