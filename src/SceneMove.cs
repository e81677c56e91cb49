/*
 * Loads a scene through LoadingScene, then unloads unused assets and forces a garbage collection.
 * The instance version also shows an interstitial ad when going to Main.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneMove : MonoBehaviour
{
    public void SceneChange(string _name)
    {
        if (_name == "Main")
            MoPubAdManager.Instance.ShowInterstitialAd();

        LoadingScene.SceneLoad(_name);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Static form for callers without an instance, and it never shows an ad.
    /// </summary>
    public static void SceneChange_s(string _name)
    {
        LoadingScene.SceneLoad(_name);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
