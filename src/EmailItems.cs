/*
 * A mail list row holding its state icons, title and mail; clicking it makes UIEmail show that
 * mail's details.
 */
using ClientNetMsg.DataDef;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class EmailItems : MonoBehaviour
{
    //打开状态
    public Image open;
    //信息
    public Text info;
    //是否领取
    public Image isRecieve;

    public long id = 0;

    public CDMail mCDMail;

    public void ClickReceiveBtn()
    {
        UIEmail.Instance.ClickEmailAndShowDetail(mCDMail);
    }
}
