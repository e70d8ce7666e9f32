/*
 * Chooses the channel module for the current StaticDataMgr.mInstance.eversionType. It finds a
 * named scene GameObject, takes the matching component, attaches the caller's delegate and returns
 * it, and it returns null for any type not listed. Youyi and Quick both look on the "YsSDK"
 * object. YJ and YJ_YY share the "YJSDK" object and the MoudleYJSDK class. For that reason the
 * object named in each case has to carry the expected component.
 */
using UnityEngine;

public class MoudleFactory {

    public static MoudleBase GetMoudle(MoudleDelegate Delegate)
    {
        switch (StaticDataMgr.mInstance.eversionType)
        {
            case mEversionType.Youyi:
                Moudle866Sy moudleYouyi = GameObject.Find("YsSDK").GetComponent<Moudle866Sy>();
                moudleYouyi.moudleDelegate = Delegate;
                return moudleYouyi;
            case mEversionType.InTouch:
                MoudleInTouch moudleIntouch = GameObject.Find("InTouchSdk").GetComponent<MoudleInTouch>();
                moudleIntouch.moudleDelegate = Delegate;
                return moudleIntouch;
            case mEversionType.Xq:
                MoudleXqSDK moudleXqSDK = GameObject.Find("XqSDK").GetComponent<MoudleXqSDK>();
                moudleXqSDK.moudleDelegate = Delegate;
                return moudleXqSDK;
            case mEversionType.Quick:
                // The Quick, YJ, LorvitorPay and NJ cases set the delegate through the class's
                // static mInstance, which Awake assigns, not on the component they return, so
                // Awake must already have run.
                MoudleQuick quickHandler = GameObject.Find("YsSDK").GetComponent<MoudleQuick>();
                MoudleQuick.mInstance.moudleDelegate = Delegate;
                return quickHandler;
            case mEversionType.YJ:
                MoudleYJSDK YJHandler = GameObject.Find("YJSDK").GetComponent<MoudleYJSDK>();
                MoudleYJSDK.mInstance.moudleDelegate = Delegate;
                return YJHandler;
            case mEversionType.YJ_YY:
                MoudleYJSDK YJYYHandler = GameObject.Find("YJSDK").GetComponent<MoudleYJSDK>();
                MoudleYJSDK.mInstance.moudleDelegate = Delegate;
                return YJYYHandler;
            case mEversionType.LorvitorPay:
                MoudleLorvitorPaySDK LorvitorPayHandler = GameObject.Find("LorvitorPaySDK").GetComponent<MoudleLorvitorPaySDK>();
                MoudleLorvitorPaySDK.mInstance.moudleDelegate = Delegate;
                return LorvitorPayHandler;
            case mEversionType.NJ:
                MoudleNJSDK NJHandler = GameObject.Find("NJSDK").GetComponent<MoudleNJSDK>();
                MoudleNJSDK.mInstance.moudleDelegate = Delegate;
                return NJHandler;
            // The caller receives null for unlisted version types.
            default:
                return null;
        }
    }
}
