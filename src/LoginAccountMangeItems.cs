/*
 * Holds inspector references for the account-management panel: labels, account and password
 * fields, and a save-password object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginAccountMangeItems : MonoBehaviour {
    public Text titleName;
    public Text titleAccount;
    public Text titlePassword;
    public InputField account;
    public InputField password;
    public GameObject savePW;
}
