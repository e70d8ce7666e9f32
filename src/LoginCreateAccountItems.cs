/*
 * Holds inspector references for the create-account panel's title and its four input fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginCreateAccountItems : MonoBehaviour {
    public Text title;
    public InputField account;
    public InputField password;
    public InputField passwordConfirm;
    public InputField id;
}
