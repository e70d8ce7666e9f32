/*
 * Holds inspector references for the ID verification panel's three input fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginVerifyIDItems : MonoBehaviour
{
    public InputField account;
    public InputField password;
    public InputField id;
}
