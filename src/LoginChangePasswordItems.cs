/*
 * Holds inspector references for the change-password panel: its title and four input fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginChangePasswordItems : MonoBehaviour
{
    public Text title;
    public InputField account;
    public InputField password;
    public InputField passwordNew;
    public InputField passwordConfirm;
}
