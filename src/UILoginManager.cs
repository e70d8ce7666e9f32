/*
 * Declares the serializable server description type and a list type holding a server_list array.
 * It also declares a button click event that passes its stored ServerInfo to a handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopEngine;
using UnityEngine.UI;
using ClientNetMsg;
using Game;
using ClientNetMsg.DataDef;

[Serializable]
public class ServerInfo
{
    public int id;
    public string name;		            /// <服务器显示名
    public bool newFlag;					/// <是否是新服务器
    public bool load;						/// <是否繁忙
    public bool recommend;					/// <是否是推荐服务器
    public string IP;						/// <服务器登陆用的IP和端口
    public string remoteName;		/// <服务器远程名称（发送的时候用）
}

[Serializable]
class ServerList
{
    public List<ServerInfo> server_list;
}

class ClickServerBtn : UnityEngine.UI.Button.ButtonClickedEvent
{
    public delegate void ClickHandler(ServerInfo info);

    public ServerInfo mInfo;
    public ClickHandler handler;

    public ClickServerBtn()
    {
        // Subscribing in the constructor means invoking the event calls handler with mInfo, so
        // handler must be assigned before any click.
        AddListener(OnClick);
    }

    void OnClick()
    {
        handler(mInfo);
    }

}
