/*
 * Holds the text and image references of one ladder player panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleInfo : MonoBehaviour {

    public Text rank;
    public Text rankScore;
    public Image headIcon;
    public Text nickName;
}
