/*
 * Caches AssetBundles in one static dictionary keyed by path, "#" and version;
 * downloadAssetBundle, run as a coroutine, stores a bundle once its WWW finishes, and
 * getAssetBundle returns it, or null before then or after a failed download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the loaded AssetBundles by path and version; downloadAssetBundle fetches one through WWW.
/// </summary>
public static class AssetBundleManager
{
	static Dictionary<string, AssetBundle> dic_AssetBundle = new Dictionary<string, AssetBundle>();

	public static AssetBundle getAssetBundle(string path, int version)
	{
		AssetBundle bundle;
		// Example: path "a" at version 2 is looked up as "a#2", so another version misses.
		dic_AssetBundle.TryGetValue(path + "#" + version, out bundle);
		return bundle;
	}

	public static IEnumerator downloadAssetBundle(string path, int version)
	{
		WWW www = new WWW(path);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("AssetBundle download failed: " + path + " " + www.error);
		}
		else
		{
			dic_AssetBundle[path + "#" + version] = www.assetBundle;
		}
	}

	// 卸载全部已缓存的AssetBundle；非0时连同从中加载的物体一起卸载
	public static void UnloadAllMirroring(int unloadAllLoadedObjects)
	{
		foreach (AssetBundle bundle in dic_AssetBundle.Values)
		{
			if (bundle)
			{
				bundle.Unload(unloadAllLoadedObjects != 0);
			}
		}
		// After clearing, every lookup misses until bundles are downloaded again.
		dic_AssetBundle.Clear();
	}
}
