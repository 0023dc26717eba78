using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using PoSMTP;

namespace PSmptMailLib
{
    /// <summary>
    /// Sends a mail with attachments through one SMTP server of the list (System.Net.Mail), logging
    /// in with the sender's address and password.
    /// </summary>
    public class SmtpMail
    {
        private readonly structSMTPHost host;
        private readonly string from;
        private readonly string password;

        public SmtpMail(structSMTPHost host, string from, string password)
        {
            this.host = host;
            this.from = from;
            this.password = password;
        }

        private MailMessage MakeMessage(string subject, string body, string[] to, string[] files, bool isBodyHtml)
        {
            MailMessage msg = new MailMessage();
            msg.From = new MailAddress(from);
            foreach (string address in to)
            {
                if (address.Trim() != "")
                    msg.To.Add(address.Trim());
            }
            msg.Subject = subject;
            msg.SubjectEncoding = Encoding.UTF8;
            msg.Body = body;
            msg.BodyEncoding = Encoding.UTF8;
            msg.IsBodyHtml = isBodyHtml;
            if (files != null)
            {
                foreach (string file in files)
                    msg.Attachments.Add(new Attachment(file));
            }
            return msg;
        }

        private SmtpClient MakeClient()
        {
            SmtpClient client = new SmtpClient(host.strHost, host.port);
            client.EnableSsl = host.isUseSSL;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.UseDefaultCredentials = false;
            client.Credentials = new NetworkCredential(from, password);
            return client;
        }

        /// <summary>Sends and returns when the server has taken the mail; throws on failure.</summary>
        public void Send(string subject, string body, string[] to, string[] files, bool isBodyHtml)
        {
            using (MailMessage msg = MakeMessage(subject, body, to, files, isBodyHtml))
            using (SmtpClient client = MakeClient())
            {
                client.Send(msg);
            }
        }

        /// <summary>
        /// Sends in the background; completed gets null when the server took the mail, else the
        /// error (on the caller's synchronisation context).
        /// </summary>
        public void SendAsync(string subject, string body, string[] to, string[] files, bool isBodyHtml, Action<Exception> completed)
        {
            MailMessage msg = MakeMessage(subject, body, to, files, isBodyHtml);
            SmtpClient client = MakeClient();
            client.SendCompleted += (s, e) =>
            {
                msg.Dispose();
                client.Dispose();
                if (completed != null)
                    completed(e.Error);
            };
            client.SendAsync(msg, null);
        }
    }
}
