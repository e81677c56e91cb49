// Stand-in for Unity's Resources: no asset is loaded from disk here, so there is nothing to unload.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }
}
