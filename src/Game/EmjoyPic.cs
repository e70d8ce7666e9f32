/*
 * Pops up one emote on a bubble object. ShowEmjoyPic creates a prefab loaded from Resources at
 * mEmjoyPos, then scales the bubble from zero to full size over half a second, mirrored on x when
 * not local. Two seconds later BreakThisPic destroys the emote, hides the bubble and shows the
 * emote button again.
 */
using UnityEngine;

namespace Game
{
	public class EmjoyPic : MonoBehaviour {

        public GameObject mEmjoy;
		public bool isLocal = false;
		public GameObject mEmjoyPos;

		public void ShowEmjoyPic(string picpath)
        {
            Debug.Log(picpath);

            GameObject taget = (Resources.Load(picpath)) as GameObject;

            mEmjoy = (GameObject)UnityEngine.Object.Instantiate(taget);
            mEmjoy.transform.SetParent(this.transform);

			mEmjoy.transform.localPosition = mEmjoyPos.transform.localPosition;
            mEmjoy.transform.localScale = new Vector3(100, 100, 100);

			this.gameObject.transform.localScale = new Vector3(0,0,0);

			if(!isLocal){
					iTween.ScaleTo(this.gameObject, new Vector3(-1,1,1), 0.5f);
			}else{
					iTween.ScaleTo(this.gameObject, new Vector3(1,1,1), 0.5f);
			}


			this.Invoke ("BreakThisPic", 2);


        }

		public void BreakThisPic()
		{
			GameObject.Destroy (this.mEmjoy);
			this.gameObject.SetActive (false);
            EnjoyMgr.mInstance.EmjoyBtn.SetActive(true);
		}
	}
}
