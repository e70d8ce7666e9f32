/*
 * Plays a named clip from Resources/AudioClip/effect on the attached AudioSource, gated by the
 * MusicEffectIsOn setting read through CryptoPrefs.
 */
using UnityEngine;


public class MusicEffectCtrl : MonoBehaviour {

	private AudioSource audio;

	void Start () {}
	void Update () {}

	//播放器音乐
	public void PlayEffect(string effectName, bool loopFlag = false, float reduct = 1.0f)
	{
        //是否开启音效
		bool effectIsOn = CryptoPrefs.GetBool ("MusicEffectIsOn", false);
		if (!effectIsOn)
			return;

        audio = GetComponent<AudioSource>();
		float vol = CryptoPrefs.GetFloat ("AudioVol", 0.0f);
		// Until NotFirstLogin is set, AudioVol is stored as 1 before it is read, so the first run
		// plays at full volume.
		if (!CryptoPrefs.GetBool ("NotFirstLogin", false)) {
			CryptoPrefs.SetFloat ("AudioVol", 1.0f);
		}
		// reduct scales the stored volume, e.g. 0.8 stored times 0.5 gives 0.4.
		audio.volume = CryptoPrefs.GetFloat ("AudioVol", 0.0f) * reduct;
		audio.clip = Resources.Load("AudioClip/effect/" + effectName) as AudioClip;
        audio.loop = loopFlag;
		audio.Play ();
	}

	//停止播放音乐
	public void StopEffect()
	{
		// audio is only set once a PlayEffect call has passed the MusicEffectIsOn check.
		if(audio != null)
		{
			audio.Stop();
		}
	}
}
