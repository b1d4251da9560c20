/*
 * Emails the text typed in the feedback field over SMTP and then closes the panel; the button
 * reads Submit whenever the form is enabled.
 */
using System;
using System.Net;
using System.Net.Mail;
using TMPro;
using UnityEngine;
public class FeedbackForm : MonoBehaviour 
{
    [SerializeField]GameObject feedbackPanel;
    [SerializeField] TMP_InputField input;
    [SerializeField]TMP_Text buttonText;
    void OnEnable()
    {
        buttonText.SetText("Submit");
        buttonText=buttonText.GetComponent<TMP_Text>();
    }
    public void ClosePanel()
    {
        feedbackPanel.SetActive(false);
    }

    public void SendFeedback()
    {
        try
        {
            // The label changes before the mail is built, so it reads Thank You even when a later
            // step throws.
            buttonText.SetText("Thank You!");
            MailMessage mail = new MailMessage();
            SmtpClient SmtpServer = new SmtpClient("smtp.gmail.com");
            mail.From = new MailAddress("feedback.inbox@mailhost.example");
            mail.To.Add("feedback.inbox@mailhost.example");
            mail.Subject="FEEDBACK";
            mail.Body = "InGameFeedbaack---: "+input.text;
            SmtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
            SmtpServer.EnableSsl = true;
            SmtpServer.Host = "smtp.gmail.com";
            SmtpServer.Port = 587;
            SmtpServer.Credentials = new NetworkCredential("feedback.inbox@mailhost.example", "SMTP_PASSWORD");
            // SendAsync returns without waiting, so failures during delivery are reported through
            // the client's completion event, not this catch block.
            SmtpServer.SendAsync(mail, null);
            input.text=string.Empty;
            if(input.text==string.Empty)
            {
                feedbackPanel.SetActive(false);
            }

        }
        catch(Exception e)
        {
            // An exception thrown before the panel closes is only printed, leaving the panel open.
            print(e.Message);

        }
    }
}
