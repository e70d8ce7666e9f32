/*
 * Renders one mail row and reports its clicks to Email.instance, which passes the row back through
 * SetCurMail. The row's children are read by position: title text, attachment icon, date text and
 * unread flag.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using Game;

namespace EmailUI
{
    public class EmailItem : MonoBehaviour
    {
        /// <summary>
        /// Must be set before RenderSelf or RenderNewFlag, which both read it without a null check.
        /// </summary>
        private CDMail config;

        void Start()
        {
            
        }
        
        // Update is called once per frame
        void Update()
        {

        }

        public void ClickSelf()
        {
            Email.instance.SetCurMail(gameObject);
        }

        public CDMail Config
        {
            set { config = value; }
            get { return config; }
        }

        public void SetBtnChosen()
        {
            GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/youjiandi01", "");
            // With its Button disabled the selected row ignores clicks until SetBtnNotChosen turns
            // it back on.
            GetComponent<Button>().enabled = false;
        }

        public void SetBtnNotChosen()
        {
            GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/youjiandi02", "");
            GetComponent<Button>().enabled = true;
        }

        public void RenderSelf()
        {
            Transform textTitle = transform.GetChild(0);
            textTitle.GetComponent<Text>().text = config.mTitle;
            Transform icon = transform.GetChild(1);
            if (config.mItemList.Count > 0)
            {
                icon.gameObject.SetActive(true);
            }
            else
            {
                icon.gameObject.SetActive(false);
            }
            Transform textDate = transform.GetChild(2);
            // mSendTime is decoded with DateTime.FromBinary and shown in the current culture's
            // default format.
            textDate.GetComponent<Text>().text = System.DateTime.FromBinary(config.mSendTime).ToString();

            RenderNewFlag();
        }

        public void RenderNewFlag()
        {
            Transform icon = transform.GetChild(3);
            if (config.mState == CDMail.EState.Unread)
            {
                icon.gameObject.SetActive(true);
            }
            else
            {
                icon.gameObject.SetActive(false);
            }
        }
    }
}
