/*
 * Sends HTML email over SMTP using an account object that carries the sender address, password,
 * server and port. SendEmail turns comma-separated To, Cc and Bcc strings into a MailMessage, sets
 * the sender from the account, and hands the message to SendMail. SendMail configures an
 * SmtpClient from the same account and reports success as a bool instead of throwing. Recipients
 * that fail to parse are dropped one by one, so a message can go out to fewer addresses than were
 * given.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Net;

namespace CommonLibrary
{
    [Serializable]
    public class Email
    {
        /// <summary>
        /// Every string starts empty and the port starts at zero. With these defaults SendMail
        /// returns false, because setting SmtpClient.Port to zero throws and its catch turns that
        /// into a failed send.
        /// </summary>
        public Email()
        {
            EmailAddress = string.Empty;
            EmailName = string.Empty;
            EmailPassword = string.Empty;
            EmailServer = string.Empty;
            EmailPort = 0;
        }

        public string EmailAddress
        {
            get;
            set;
        }
        public string EmailPassword
        {
            get;
            set;
        }
        public int EmailPort
        {
            get;
            set;
        }
        public string EmailServer
        {
            get;
            set;
        }
        public string EmailName
        {
            get;
            set;
        }
        /// <summary>
        /// Returns whatever SendMail reports, and disposes the message afterwards. Exceptions
        /// raised while building the sender address are not caught in this method.
        /// </summary>
        public static bool SendEmail(string To, string Cc, string Bcc, string Subject, string Body, Email EmailAccount)
        {
            MailMessage Message = new MailMessage();

            //-------------------
            // To
            //-------------------
            if (!string.IsNullOrEmpty(To))
            {
                string[] ToArray = To.Split(',');
                foreach (string e in ToArray)
                {
                    if (!string.IsNullOrEmpty(e) && e.Contains("@"))
                    {
                        try
                        {
                            Message.To.Add(e);
                        }
                        catch
                        {
                            //---ignore the wrong email address
                        }
                    }
                }
            }
            //-------------------
            // Cc
            //-------------------
            if (!string.IsNullOrEmpty(Cc))
            {
                string[] CcArray = Cc.Split(',');
                foreach (string e in CcArray)
                {
                    if (!string.IsNullOrEmpty(e) && e.Contains("@"))
                    {
                        try
                        {
                            Message.CC.Add(e);
                        }
                        catch
                        {
                            //---ignore the wrong email address
                        }
                    }
                }
            }
            //-------------------
            // Bcc
            //-------------------
            if (!string.IsNullOrEmpty(Bcc))
            {
                string[] BccArray = Bcc.Split(',');
                foreach (string e in BccArray)
                {
                    if (!string.IsNullOrEmpty(e) && e.Contains("@"))
                    {
                        try
                        {
                            Message.Bcc.Add(e);
                        }
                        catch
                        {
                            //---ignore the wrong email address
                        }
                    }
                }
            }

            Message.Subject = Subject;
            Message.Body = Body;
            // This lies outside any try, so an empty or malformed EmailAddress makes SendEmail
            // throw instead of returning false.
            Message.From = new MailAddress(EmailAccount.EmailAddress);

            // The body is sent as HTML, so callers should pass HTML markup rather than text that
            // relies on raw line breaks.
            Message.IsBodyHtml = true;
            bool retValue = SendMail(Message, EmailAccount);
            Message.Dispose();
            return retValue;
        }
        /// <summary>
        /// Returns true only when Send completes. Any exception from setup or sending, including a
        /// null EmailServer reaching ToLower, becomes false and its cause is discarded. The client
        /// is disposed in finally whether or not sending worked.
        /// </summary>
        public static bool SendMail(MailMessage Message, Email EmailAccount)
        {
            bool retValue = true;
            System.Net.Mail.SmtpClient Client = null;
            try
            {
                Client = new System.Net.Mail.SmtpClient(EmailAccount.EmailServer);
                Client.Port = EmailAccount.EmailPort;
                Client.UseDefaultCredentials = false;
                Client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;

                // ToLower makes the compare case-insensitive. SSL is turned on for every server
                // except the single name matched here.
                if (EmailAccount.EmailServer.ToLower() != "smtpout.secureserver.net")//---GoDaddy
                {
                    Client.EnableSsl = true;
                }
                Client.Credentials = new System.Net.NetworkCredential(EmailAccount.EmailAddress, EmailAccount.EmailPassword);
                Client.Send(Message);
            }
            catch
            {
                retValue = false;
            }
            finally
            {
                if (Client != null)
                    Client.Dispose();
            }
            return retValue;
        }
    }


}
