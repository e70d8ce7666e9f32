/*
 * Defines the JSON shape of a login server entry and list, plus a button click event that passes
 * its stored ServerInfo to a handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LoginUI
{
    [Serializable]
    public class ServerInfo
    {
        public int id;
        public string name;
        public bool newFlag;
        public bool load;
        public bool recommend;
        public string IP;
        public string remoteName;
    }

    [Serializable]
    class ServerList
    {
        public List<ServerInfo> server_list;
    }

    class ClickServerBtn : Button.ButtonClickedEvent
    {
        public delegate void ClickHandler(ServerInfo info);
        public ServerInfo mInfo;
        public ClickHandler handler;

        public ClickServerBtn()
        {
            AddListener(OnClick);
        }

        /// <summary>
        /// handler must be assigned before the first click; invoking a null delegate throws.
        /// </summary>
        private void OnClick()
        {
            handler(mInfo);
        }
    }
}
