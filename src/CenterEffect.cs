/*
 * Pulls a pooled effect by name from PrestrainEffect, parents it to this object at local origin,
 * and logs the name if that fails, such as when the name is unknown and the lookup gives null.
 */
using UnityEngine;

public class CenterEffect : MonoBehaviour {
    public static CenterEffect mInstance;

    void Awake() {
        mInstance = this;
    }


    public void PlayEffect(string EffectName){
		if(EffectName != string.Empty){
        	GameObject effect = PrestrainEffect.mInstance.OriginalEffects(EffectName);
			try {
				effect.transform.SetParent(transform);
		    	effect.transform.localPosition = new Vector3(0,0,0); 
			}catch{
				Debug.LogError(EffectName);
			}
		}
    }
	
}
