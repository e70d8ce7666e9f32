/*
 * Shows StrMgr string 637 each time it is enabled, then hides itself two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayBlood : MonoBehaviour {
	public Text StrText;
		void OnEnable()
		{
			StrText.text=StrMgr.Get(637);
		    Invoke("HideThisObj",2f);
		}
	void HideThisObj()
	{
		this.gameObject.SetActive(false);
	}
}
