/*
 * Holds Inspector-assigned references for a settings UI: two button groups with in and out
 * positions, four buttons, a volume bar, a music source and a quit confirmation.
 */
using UnityEngine;

public class AllSettingsButtons : MonoBehaviour {

	public GameObject	group_LR;
	public GameObject group_UD;

	public GameObject button_Setting;
	public GameObject button_Mission;
	public GameObject button_Email;
	public GameObject button_Friend;

	public Transform posIn_LR;
	public Transform posOut_LR;
	public Transform posIn_UD;
	public Transform posOut_UD;

	public Transform mVolumeBar;
	public AudioSource mMusicEffect;

	public GameObject quitConfirm;


}
