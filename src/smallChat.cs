/*
 * Shows the newest chat line in a small bar. startChat polls getLastMessage every 13 s and stores
 * activeChat in PlayerPrefs, and stopChat stops both. Each poll asks for one message, and
 * getLastMessageWait shows it as "user: message". This class has no retry, and failed requests are
 * ignored.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class smallChat : MonoBehaviour
{
    public GameObject smallChatExpand, smallChatActive;
    public Text lastMsgText;

    private WWW response;

    public void getLastMessage()
    {
        int channel = 0;
        // The saved channel is used unless _ENV.URL_AUTH equals one particular server address; in
        // that case it is channel 0.
        if (_ENV.URL_AUTH != "https://ro.app-server.example/auth/1.0/public") channel = PlayerPrefs.GetInt("chatChannel", 0);

        WWWForm postData = new WWWForm();
        postData.AddField("limit", 1);
        postData.AddField("channel", channel);
        response = _GLOBAL.online("getChat", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    public void getLastMessageWait()
    {
        if (response.isDone)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "success")
            {
                Store.chatCollectionStore chatStore = Store.ChatMsg.storeJson(response);

                // The text is cleared when reading the first entry fails, for example when the
                // reply has no messages.
                try
                {
                    lastMsgText.text = chatStore.chat[0].user + ": " + chatStore.chat[0].message;
                } catch (Exception)
                {
                    lastMsgText.text = String.Empty;
                }
            }
        }
    }

    public void startChat()
    {
        PlayerPrefs.SetInt("activeChat", 1);
        smallChatExpand.SetActive(true);
        smallChatActive.SetActive(false);

        // The IsInvoking check stops a second repeating schedule from starting on repeated clicks.
        if (!IsInvoking("getLastMessage"))
        {
            InvokeRepeating("getLastMessage", 0.2f, 13f);
        }
    }

    public void stopChat()
    {
        PlayerPrefs.SetInt("activeChat", 0);
        smallChatExpand.SetActive(false);
        smallChatActive.SetActive(true);

        CancelInvoke("getLastMessage");
    }
}
