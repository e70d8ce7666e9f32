// Stand-in for the QuickSDK channel plugin's classes that src does not hold (QuickSDK,
// QuickSDKListener, GameRoleInfo, OrderInfo). The SDK answers at once through the listener: init
// and sign-in succeed (user id made from the device), a payment is cancelled, logout and exit succeed.
using UnityEngine;

namespace quicksdk
{
    public class GameRoleInfo
    {
        public string gameRoleID;
        public string gameRoleLevel;
        public string gameRoleName;
        public string serverID;
        public string serverName;
        public string professionId;
    }

    public class OrderInfo
    {
    }

    public abstract class QuickSDKListener : MonoBehaviour
    {
        public abstract void onInitSuccess();
        public abstract void onInitFailed(ErrorMsg message);
        public abstract void onLoginSuccess(UserInfo userInfo);
        public abstract void onLoginFailed(ErrorMsg errMsg);
        public abstract void onSwitchAccountSuccess(UserInfo userInfo);
        public abstract void onLogoutSuccess();
        public abstract void onPaySuccess(PayResult payResult);
        public abstract void onPayCancel(PayResult payResult);
        public abstract void onPayFailed(PayResult payResult);
        public abstract void onExitSuccess();
        public abstract void onShareSuccess();
        public abstract void onShareCancel();
        public abstract void onShareFiled(ErrorMsg errMsg);
    }

    public class QuickSDK
    {
        static readonly QuickSDK sInstance = new QuickSDK();
        QuickSDKListener mListener;

        public static QuickSDK getInstance() { return sInstance; }

        public void setListener(QuickSDKListener listener)
        {
            mListener = listener;
            listener.onInitSuccess();
        }

        public void login()
        {
            string uid = "quick-u" + SystemInfo.deviceUniqueIdentifier.Substring(0, 12);
            mListener.onLoginSuccess(new UserInfo { uid = uid, userName = uid, token = "token-" + uid });
        }

        public void logout() { mListener.onLogoutSuccess(); }
        public void exit() { mListener.onExitSuccess(); }
        /// <summary>
        /// Always false in this stub, while the real QuickSDK asks the channel whether it shows its
        /// own exit dialog.
        /// </summary>
        public bool isChannelHasExitDialog() { return false; }
        public void createRole(GameRoleInfo role) { Debug.Log("QuickSDK createRole " + role.gameRoleID); }
        public void enterGame(GameRoleInfo role) { Debug.Log("QuickSDK enterGame " + role.gameRoleID); }
        public void updateRole(GameRoleInfo role) { Debug.Log("QuickSDK updateRole " + role.gameRoleID); }
        /// <summary>
        /// The order and role are ignored and the listener hears a cancel with an empty PayResult,
        /// while the real SDK uses them to open the channel's payment.
        /// </summary>
        public void pay(OrderInfo order, GameRoleInfo role) { mListener.onPayCancel(new PayResult()); }
    }
}
