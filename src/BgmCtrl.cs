using System.Collections;
using UnityEngine;

/// <summary>
/// Background music of the whole game, on a persistent Start-scene object. The music plays from
/// this object's AudioSource; effectCtrl and effectCtrl2 are the effect players on its children.
/// </summary>
public class BgmCtrl : MonoBehaviour
{
    public static BgmCtrl instance;
    public MusicEffectCtrl effectCtrl;
    public MusicEffectCtrl effectCtrl2;
    private AudioSource mBgmAS;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        mBgmAS = Source(gameObject);
        Source(effectCtrl.gameObject);
        Source(effectCtrl2.gameObject);
    }

    private static AudioSource Source(GameObject go)
    {
        AudioSource source = go.GetComponent<AudioSource>();
        return source != null ? source : go.AddComponent<AudioSource>();
    }

    public AudioSource GetBmgAS()
    {
        return mBgmAS;
    }

    /// <summary>
    /// Fades the current music out, then plays the clip of index.
    /// </summary>
    public void SwitchBgmByIndex(EBgmIndex index, float volume)
    {
        StopAllCoroutines();
        StartCoroutine(Switch(index, volume));
    }

    private IEnumerator Switch(EBgmIndex index, float volume)
    {
        yield return FadeOut();
        Play(index, volume);
    }

    public void PlayBgmAtOnce(EBgmIndex index, float volume)
    {
        StopAllCoroutines();
        Play(index, volume);
    }

    public void BgmFadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(FadeOut());
    }

    private IEnumerator FadeOut()
    {
        while (mBgmAS.isPlaying && mBgmAS.volume > 0f)
        {
            mBgmAS.volume -= Time.deltaTime;
            yield return null;
        }
        mBgmAS.Stop();
    }

    /// <summary>
    /// The volume is the saved "AudioVol" scaled by volume, as for the effects.
    /// </summary>
    private void Play(EBgmIndex index, float volume)
    {
        mBgmAS.clip = Resources.Load("AudioClip/bgm/" + index) as AudioClip;
        mBgmAS.loop = true;
        mBgmAS.volume = CryptoPrefs.GetFloat("AudioVol", 0f) * volume;
        mBgmAS.Play();
    }
}
