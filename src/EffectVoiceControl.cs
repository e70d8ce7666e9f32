/*
 * On wake, enables this object's AudioSource only when the stored "MusicEffectIsOn" flag is true,
 * which defaults to false. In both cases it sets the volume to 0.5.
 */
using UnityEngine;

public class EffectVoiceControl : MonoBehaviour {

	// Use this for initialization
    void Awake() {
        if (gameObject.GetComponent<AudioSource>() != null) {
			if(CryptoPrefs.GetBool("MusicEffectIsOn",false)){
				gameObject.GetComponent<AudioSource>().enabled = true;
			}else{
				gameObject.GetComponent<AudioSource>().enabled = false;
			}
            gameObject.GetComponent<AudioSource>().volume = 0.5f;
        }
    }
}
