using UnityEngine;
using System.Collections;
using System;
using StaticData;

/// <summary>
/// Loads the static data bundle, reusing the cached copy when the stored version matches mVersion.
/// </summary>
public class CacheLoadAssetBundle
{
    private int mVersion;

	private string bundleURL = "http://bundles.example:8888/xml";
	
	public CacheLoadAssetBundle(string url, int version)
    {
        // The constructor always replaces the default URL.
        bundleURL = url;

        mVersion = version;
    }

    public IEnumerator DownloadAndCache()
    {
        // Wait for the Caching system to be ready
        while (!Caching.ready)
        {
            yield return null;
        }
		
        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, mVersion))
        {
            yield return www;

            // A download error throws inside the coroutine, so LoadXmlBundle is never reached.
            if (www.error != null)
            {
                throw new Exception("WWW download had an error:" + www.error);
            }
            Debug.Log("======WWW download success=======");

            StaticDataMgr.mInstance.LoadXmlBundle(www.assetBundle);
        } // memory is freed from the web stream (www.Dispose() gets called implicitly)
    }
}
