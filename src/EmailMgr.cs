/*
 * Keeps the mail list, keyed by mail ID, in one shared instance and applies server mail notices to
 * it. SetMailList may first empty the list. It then applies each entry's add, remove or update in
 * order and fires FreshMailUI once if any entry is unread.
 */
using System.Collections.Generic;

using ClientNetMsg;
using ClientNetMsg.DataDef;

public class EmailMgr  {

	static EmailMgr instance;

    Dictionary<long, CDMail> emails = new Dictionary<long, CDMail>();

    EmailMgr()
    {

    }

    public static EmailMgr GetInstance()
    {
        if (instance == null)
            instance = new EmailMgr();
        return instance ;
    }

    public void Init()
    {
        emails.Clear();
    }

    public void SetMailList(MsgMailListNotice msg)
    {
        // When set, the notice replaces the whole list instead of adjusting it.
        if (msg.mCleanListFirst)
        {
            emails.Clear();
        }

        List<MsgMailListNotice.CDMailOpr> list = msg.mMailList;
        bool hasNew = false;
        for (int i = 0; i < list.Count; i++)
        {
            UIUtil.Log("-------MsgMailListNotice----------" + (ClientNetMsg.EDataOpration)list[i].mOpr+"----"+list[i].mMailData.ID);
            // Checked on every entry, removals included, so removing an unread mail still fires
            // the refresh.
            if (list[i].mMailData.mState == ClientNetMsg.DataDef.CDMail.EState.Unread)
                hasNew = true;

            // Operation values other than these three change nothing.
            switch ((ClientNetMsg.EDataOpration)list[i].mOpr)
            {
                case EDataOpration.Add:
                    {
                        AddEmail( list[i].mMailData);
                        break;
                    }
                case EDataOpration.Remove:
                    {
                        RemoveEmail(list[i].mMailData.ID);
                        break;
                    }
                case EDataOpration.Update:
                    {
                        UpdateEmail(list[i].mMailData); 
                        break; 
                    }
            }
        }

        if (hasNew)
        {
            EventMgr.FireEvent("FreshMailUI", null);
        }
    }

    void AddEmail(CDMail mail)
    {
        // A known ID goes to UpdateEmail, which removes it and calls back here, now taking the
        // else branch, so a duplicate add replaces the mail and never throws.
        if (emails.ContainsKey(mail.ID))
            UpdateEmail(mail);
        else
            emails.Add(mail.ID, mail);
    }

    void RemoveEmail(long id)
    {
        if (emails.ContainsKey(id))
            emails.Remove(id);
    }

    void UpdateEmail(CDMail mail)
    {
        RemoveEmail(mail.ID);
        AddEmail(mail);
    }

    public List<CDMail> GetMails()
    {
        // A new list each call, so callers can change it without touching the stored mails.
        List<CDMail> mails = new List<CDMail>();
        foreach (var item in emails.Values)
        {
            mails.Add(item);
        }
        return mails;       
    }

    public bool MailExistByID(long id)
    {
        if( emails.ContainsKey(id))
            return true;
        return false;
    }
    
}
