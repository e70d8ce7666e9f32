/*
 * Camera controller, reached through the static mInstance. It runs short shakes that record the
 * camera's position and angles and restore them afterwards. It runs the hero-death sequence, which
 * moves the camera to a preset transform, then destroys the card and reports the death. It also
 * runs a per-frame fade that hides the cube object once startAlpha is called. GameStart hides the
 * scene root, turns off this object's Animator and starts game logic, in that order.
 */
using UnityEngine;
using System.Collections;

namespace Game
{

    public class ShakeCamera : MonoBehaviour
    {
        public static ShakeCamera mInstance;
        private Vector3 startPos;//摄像机初始位置
        private Vector3 starteular;//摄像机初始角度
        public Transform LocalCardDiePos;//摄像机对我方卡牌死亡时动作
        public Transform EnemyCardDiePos;
		/// <summary>
		/// This is true while a HeroShake is running, so overlapping HeroShake calls keep the first
		/// recorded start position rather than a mid-shake one.
		/// </summary>
		private bool isinit;
		public GameObject cube; 
		/// <summary>
		/// True means no fade is running; startAlpha sets it false, and Update sets it true again
		/// once the fade ends.
		/// </summary>
		public bool isAlhpa=true;
		public float alhpa = 1;

        void Awake()
        {
            mInstance = this;
            isinit = false;
        }

        public void HeroDieShake(long mID, GameObject HeroCard)
        {
            StartCoroutine(HeroCardDieAction(mID,HeroCard));
        }

        public void Shake()
        {
            // Shake records the current pose on every call, so calling it during another shake
            // makes a displaced pose the restore target.
            startPos = transform.position;
            starteular = transform.eulerAngles;
            StartCoroutine(Shakecamera());
        }

        public void HeroShake()
        {
            if (!isinit)
            {
                startPos = transform.position;
                starteular = transform.eulerAngles;
                isinit = true;
            }
            StartCoroutine(HeroShakeCamera());
        }

		public void GameStart()
		{
			GameLogic.mInstance.SceneRoot.GetComponent<SceneRootMgr>().HideScene();
			gameObject.GetComponent<Animator>().enabled = false;
			GameLogic.mInstance.gamestart();
		}


		void Update()
		{
			if(!isAlhpa)
			{
				// The value drops 1.2 per second, so from 1 it crosses 0 after about 0.83 s. It is
				// then clamped to 0 and the cube is deactivated. The alhpa field is not reset
				// here, so a second startAlpha fades from 0.
				alhpa = alhpa - Time.deltaTime*1.2f;
				cube.GetComponent<ObjTreeAlphaCtrl>().SetAlpha(alhpa);
				if(alhpa<0)
				{
					isAlhpa = true;
					alhpa = 0;
					cube.GetComponent<ObjTreeAlphaCtrl>().SetAlpha(alhpa);
					cube.SetActive(false);
				}
			}

		}
		public void startAlpha()
		{
			isAlhpa = false;
		}




		IEnumerator HeroCardDieAction(long mID, GameObject HeroCard)
        {
            iTween.ShakePosition(HeroCard,iTween.Hash("amount",new Vector3(0.1f,0.1f,0.1f),"time",1.8f));
			// It compares with the local player's hero serverID to choose the camera target for
			// own or enemy death.
			if(mID == GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID)
			{
            	iTween.MoveTo(gameObject, LocalCardDiePos.position, 2f);
           	 	iTween.RotateTo(gameObject, LocalCardDiePos.eulerAngles, 2f);
			}else
			{
				iTween.MoveTo(gameObject, EnemyCardDiePos.position, 2f);
           	 	iTween.RotateTo(gameObject, EnemyCardDiePos.eulerAngles, 2f);
			}

            // The 1.8 s wait matches the card's shake time, so the card is destroyed and
            // ClientPlayerDie is sent only after the shake finishes.
            yield return new WaitForSeconds(1.8f);
            VoiceMgr.mInstance.HeroDie();
            HeroCard.GetComponent<SkillEffect>().CardDisappearAction();
            Destroy(HeroCard);
			GameLogic.mInstance.netInterface.ClientPlayerDie(mID);
        }

        IEnumerator Shakecamera()
        {
            iTween.ShakePosition(gameObject, iTween.Hash("amount",new Vector3(0.3f,0.3f,0.3f),"time",0.1f));
            yield return new WaitForSeconds(0.1f);
            transform.position = startPos;
            transform.eulerAngles = starteular;
        }

        /// <summary>
        /// The four 0.06 s moves add up to (0, -0.4, 0), so the ending snap to startPos removes
        /// that leftover offset and any iTween drift.
        /// </summary>
        IEnumerator HeroShakeCamera()
        {
            iTween.MoveBy(gameObject, new Vector3(-0.5f,0.4f,0f), 0.06f);
            yield return new WaitForSeconds(0.06f);
            iTween.MoveBy(gameObject, new Vector3(0.5f, -0.8f, 0f), 0.06f);
            yield return new WaitForSeconds(0.06f);
            iTween.MoveBy(gameObject, new Vector3(0.5f, 0.8f, 0f), 0.06f);
            yield return new WaitForSeconds(0.06f);
            iTween.MoveBy(gameObject, new Vector3(-0.5f, -0.8f, 0f), 0.06f);
            yield return new WaitForSeconds(0.065f);
            transform.position = startPos;
            transform.eulerAngles = starteular;
            // Clearing the flag lets the next HeroShake record a fresh start pose.
            isinit = false;
        }

    }


}
