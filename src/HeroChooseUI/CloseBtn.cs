using ClientNetMsg;
using ClientNetMsg.DataDef;
using ClickZoneUI;
using UnityEngine;
using UnityEngine.EventSystems;
using HeroUI;

namespace HeroChooseUI{
	/// <summary>
	/// Clicking anywhere on this object closes the hero picker; the chosen flag is not read here.
	/// </summary>
	public class CloseBtn : MonoBehaviour,IPointerClickHandler {
		public bool chosen;
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		public void OnPointerClick (PointerEventData eventData) {
			HeroChoose.instance.Close();
		}
	}
}
