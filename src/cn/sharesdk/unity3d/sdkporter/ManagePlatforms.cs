/*
 * A MonoBehaviour whose Start method does no work.
 */
using UnityEngine;

namespace cn.sharesdk.unity3d.sdkporter
{
    public class ManagePlatforms:MonoBehaviour{
	void Start () {
		
	}	
    }
}
