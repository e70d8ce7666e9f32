/*
 * Runs the sound settings screen: an effects on/off state shown by two objects, and a volume
 * slider for the background music source. Both values persist through CryptoPrefs under
 * "MusicEffectIsOn" and "AudioVol". Each OnRestart reads them back, with defaults of off and 0,
 * and reapplies them, which also writes them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;
using DevelopEngine;

public class UISound : MonoSingleton<UISound>, IUIBase
{
    void Awake()
    {
        mTitle.text = StrMgr.Get(807);
        mBtnConfirm.text = StrMgr.Get(202);
    }

    public Text mTitle;
    public Slider mSoundValue;
    public Text mBtnConfirm;
    public List<GameObject> mObj_SoundEffect = new List<GameObject>();

    public GameObject GetCanvasObj()
    {
        throw new System.NotImplementedException();
    }

    public void OnQuit()
    {
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        InitInterFace();
    }

    void InitImage()
    {
       
    }
    
    void Init()
    {
        // The listener ignores its argument and reads mSoundValue.value, which holds the same new
        // value.
        mSoundValue.onValueChanged.AddListener((float a) => { ClickSoundValueChange(mSoundValue.value); });
        InitInterFace();
    }

  

    void InitInterFace()
    {
        bool MusicEffectIsOn = CryptoPrefs.GetBool("MusicEffectIsOn", false);
        SetSoundEffect(MusicEffectIsOn);
        float AudioVol = CryptoPrefs.GetFloat("AudioVol", 0);
        SetSoundValue(AudioVol);
    }

    void SetSoundEffect(bool b)
    {
        CryptoPrefs.SetBool("MusicEffectIsOn", b);
        // Object 0 is shown while effects are on, object 1 while they are off.
        mObj_SoundEffect[0].SetActive(b);
        mObj_SoundEffect[1].SetActive(!b);

    }

    void SetSoundValue(float f)
    {
        // Sets the music AudioSource volume, moves the slider to match and stores the value.
        BgmCtrl.instance.GetBmgAS().volume = f;
        mSoundValue.value = f;
        CryptoPrefs.SetFloat("AudioVol", f);

    }

    
    public void ClickEffectOn()
    {
        SetSoundEffect(true);
    }

    public void ClickEffectOff()
    {
        SetSoundEffect(false);
    }

    public void ClickEffectChange()
    {
        // Flips the stored value rather than the shown objects: a stored true becomes false and is
        // saved.
        bool MusicEffectIsOn = CryptoPrefs.GetBool("MusicEffectIsOn", false);
        SetSoundEffect(!MusicEffectIsOn);

    }

    public void ClickSoundValueChange(float value)
    {
        SetSoundValue(value);
    }

    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false);
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }






}
