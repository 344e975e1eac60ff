using System;
using UnityEngine;
using UnityEngine.UI;

public class DDMailManager : MonoBehaviour 
{
    /// <summary>
    /// ▷ SendMail Example
    /// DDMailManager.SendMail(receiverAddress, "Hello world", "This is the mail body");
    /// </summary>
    public static void SendMail(string receiverAddress, string subject, string body) 
	{ 
        // EscapeURL encodes spaces as '+', which mail clients show literally, so they are
        // rewritten as %20.
        receiverAddress = WWW.EscapeURL(receiverAddress).Replace("+", "%20");
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        body = WWW.EscapeURL(body).Replace("+", "%20");

        Application.OpenURL("mailto:" + receiverAddress + "?subject=" + subject + "&body=" + body);
    }
}
