/*
 * A debug command panel: ClickSure sends any non-empty input text to the server as a debug command
 * message and clears the field, and ClickBack goes back to the home page. Text is sent without any
 * other checks.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg;
using ClientNetMsg.DataDef;


public class GMTool : MonoBehaviour,IUIBase
{
    public InputField mCmdInput;
    public InputField mDetail;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
    }

    public GameObject GetCanvasObj()
    {
        return gameObject;
    }
    public void ClickBack()
    {
        MenuMgr.instance.SwitchUIByID(UIID.HOMEPAGE);
    }

    public void ClickSure()
    {
        if (mCmdInput.text != string.Empty)
        {
            UIUtil.Log("====cmd_s:" + mCmdInput.text);
            ClientNetMsg.MsgDebugCmd msg = new ClientNetMsg.MsgDebugCmd();
            msg.FillWith(mCmdInput.text);
            ServerDataHandler.instance.SendMsg(msg, false, true, true, 0);

            mCmdInput.text = string.Empty;
        }
    }

    public void OnQuit()
    {

    }
}
