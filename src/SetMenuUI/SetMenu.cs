/*
 * Settings menu that slides in on OnRestart and slides itself out after 6 seconds without input.
 * Update adds up frame time, and each click, button press or volume change resets the count.
 * Leaving runs an iTween move whose completion callback tells MenuMgr to disable the menu. The
 * volume and the sound-effect switch are stored through CryptoPrefs and applied to the music and
 * effect sources.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SetMenuUI
{
    public class SetMenu : MonoBehaviour, IUIBase, IPointerClickHandler
    {
        public GameObject uiRoot;
        public Transform mInP,mOutP;
        private static SetMenu mInstance;  //单例对象
        /// <summary>
        /// Seconds without interaction before the menu closes itself.
        /// </summary>
        private const float mShowTime = 6;  //显示的时间
        private float mRecordShowTime;      //当前显示的时间
        private Transform mVolumeBar;				//音量条
        public AudioSource mMusicEffect;    //音效     
        public GameObject quitConfirm;//退出游戏确认框  

        public static SetMenu instance
        {
            get{
                if (mInstance == null)
                {
                    mInstance = new SetMenu();
                }
                return mInstance;
            }
        }


        void Awake()
        {   
            mInstance = this;
            // The volume bar is the first child of uiRoot's first child. It starts hidden and
            // takes the stored volume, or 0 when none is saved.
            mVolumeBar = uiRoot.transform.GetChild(0).GetChild(0);
            mVolumeBar.gameObject.SetActive(false);
            mVolumeBar.GetComponent<Slider>().value = CryptoPrefs.GetFloat("AudioVol", 0);
        }

        void Update()
        {
            RecordShowTime();
        }

        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            ResetExistTime();
            StartCoroutine(EnterAnim());
        }

        System.Collections.IEnumerator EnterAnim()
        {
            yield return null;
            uiRoot.transform.position = mOutP.position;
            iTween.MoveTo(uiRoot, mInP.position, 0.33f);
        }

        public void ExitAnim()
        {
            // iTween calls the completion method by name on this object, so renaming
            // EndNotifyMenuMgr breaks the hand-off to MenuMgr.
            System.Collections.Hashtable tempHash = new System.Collections.Hashtable();
            tempHash.Add("position", mOutP.position);
            tempHash.Add("time", 0.33f);
            tempHash.Add("oncompletetarget", this.gameObject);
            tempHash.Add("oncomplete", "EndNotifyMenuMgr");		  
            iTween.MoveTo(uiRoot,tempHash);	
        }

        public void EndNotifyMenuMgr()
        {
            MenuMgr.instance.SetMenuDisable();
        }

        public GameObject GetCanvasObj()
        {
            return this.gameObject;
        }
        public void OnQuit()
        {
            if (mVolumeBar.gameObject.activeInHierarchy)
                mVolumeBar.gameObject.SetActive(false);
            ExitAnim();            
        }

        /// <summary>
        /// 记录显示信息
        /// </summary>
        private void RecordShowTime()
        {
            mRecordShowTime += Time.deltaTime;
            // The counter is reset before quitting, so the exit is not started again on the
            // following frames while the menu slides out.
            if (mRecordShowTime >= mShowTime)
            {
                ResetExistTime();           
                OnQuit();   
            }             
        }

        /// <summary>
        /// 重置显示信息
        /// </summary>
        private void ResetExistTime()
        {
            mRecordShowTime = 0;
        }

        //响应鼠标点击
        public void OnPointerClick(PointerEventData eventData)
        {
            ResetExistTime();
        }

        ///点击背景回退（退出当前页面）
        public void FullBg()
        {
            OnQuit();
        }

        #region UI视图层相应
        public void ClickVolumeBtn()
        {
            ResetExistTime();
            mVolumeBar.gameObject.SetActive(!mVolumeBar.gameObject.activeInHierarchy);
        }

        public void ClickMusicEffectBtn()
        {
            ResetExistTime();
            // Flips the stored switch, which is off by default, and enables the effect source to
            // match the new value.
            bool isOn = CryptoPrefs.GetBool("MusicEffectIsOn", false);
            CryptoPrefs.SetBool("MusicEffectIsOn",!isOn);
            mMusicEffect.enabled = !isOn;
        }
        
        public void ClickUserInfoBtn()
        {
            ResetExistTime();
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ClickQuitGameBtn()
        {
            quitConfirm.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(1001);
            quitConfirm.SetActive(true);         
        }
        public void ClickQuitGameConfirm()
        {       
            Application.Quit();
        }
        public void ClickQuaitGameCancel()
        {
            quitConfirm.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Applies the same volume to background music and sound effects, and saves it for the next
        /// Awake.
        /// </summary>
        public void VolumeChanged(float d)
        {
            ResetExistTime();
            BgmCtrl.instance.GetBmgAS().volume = d;
            mMusicEffect.volume = d;
            CryptoPrefs.SetFloat("AudioVol", d);
        }
    }
}
