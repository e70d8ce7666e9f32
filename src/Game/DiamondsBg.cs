/*
 * Hides the assigned diamonds background object when hideDiamonds is called.
 */
using UnityEngine;

namespace Game
{
	public class DiamondsBg : MonoBehaviour
	{

		public GameObject diamondsbg;
		public void hideDiamonds(){
			diamondsbg.SetActive (false);
		}
	}

}
