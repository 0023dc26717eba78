using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PoSMTP;
using PSmptMailLib;
using Xunit;

namespace ValdeFen.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void SavedPasswordComesBackOnlyWithItsKey()
        {
            string cipher = UtilCrypto.EncryptStringAES("pw-äß 1", "31415");

            Assert.Equal("pw-äß 1", UtilCrypto.DecryptStringAES(cipher, "31415"));
            Assert.Equal("", UtilCrypto.DecryptStringAES(cipher, "27182"));
            Assert.Equal("", UtilCrypto.DecryptStringAES(cipher.Substring(0, cipher.Length - 8) + "AAAAAAA=", "31415"));
            Assert.Equal("", UtilCrypto.DecryptStringAES("plain text", "31415"));
        }

        [Fact]
        public void SerialFormBelongsToItsSerialMode()
        {
            Assert.True(CGUIDMake.IsSerialForm("LAB1-2345-6789-ABCD", 'L'));
            Assert.True(CGUIDMake.IsSerialForm("KAB1-2345-6789-ABCD-EF01", 'K'));
            Assert.False(CGUIDMake.IsSerialForm("LAB1-2345-6789-ABCD", 'K'));
            Assert.False(CGUIDMake.IsSerialForm("LAB1-2345-6789", 'L'));
            Assert.False(CGUIDMake.IsSerialForm("Lab1-2345-6789-ABCD", 'L'));
            Assert.False(CGUIDMake.IsSerialForm("LAB1-23456-789-ABCD", 'L'));
            Assert.False(CGUIDMake.IsSerialForm(null, 'F'));
        }

        [Fact]
        public void MailGoesToTheSendersSmtpServerWithItsAttachment()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "page");
            using (TinySmtp smtp = new TinySmtp(false))
            {
                structSMTPHost host = new structSMTPHost { strHost = "127.0.0.1", port = smtp.Port, isUseSSL = false };
                new SmtpMail(host, "t@school.example", "pw").Send("Lesson 3", "body", new[] { "a@x.example", "", "b@x.example" }, new[] { file }, false);

                string log = smtp.Log;
                Assert.Contains("MAIL FROM:<t@school.example>", log);
                Assert.Contains("RCPT TO:<a@x.example>", log);
                Assert.Contains("RCPT TO:<b@x.example>", log);
                Assert.Contains("Lesson 3", log);
                Assert.Contains(Path.GetFileName(file), log);
            }
            File.Delete(file);
        }

        [Fact]
        public void MailRefusedByTheServerIsAnError()
        {
            using (TinySmtp smtp = new TinySmtp(true))
            {
                structSMTPHost host = new structSMTPHost { strHost = "127.0.0.1", port = smtp.Port };
                Assert.ThrowsAny<SmtpException>(() =>
                    new SmtpMail(host, "t@school.example", "pw").Send("s", "b", new[] { "nobody@x.example" }, null, false));
            }
        }

        /// <summary>An SMTP server on 127.0.0.1 for one session; refuseRecipients answers 550 to RCPT.</summary>
        private sealed class TinySmtp : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly StringBuilder log = new StringBuilder();
            private readonly Thread thread;

            public TinySmtp(bool refuseRecipients)
            {
                listener.Start();
                thread = new Thread(() => Serve(refuseRecipients)) { IsBackground = true };
                thread.Start();
            }

            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public string Log { get { thread.Join(5000); lock (log) return log.ToString(); } }

            private void Serve(bool refuseRecipients)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                    {
                        writer.WriteLine("220 tiny");
                        bool data = false;
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            lock (log) log.AppendLine(line);
                            if (data)
                            {
                                if (line == ".") { data = false; writer.WriteLine("250 queued"); }
                                continue;
                            }
                            string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpper() : line;
                            if (verb == "DATA") { data = true; writer.WriteLine("354 go on"); }
                            else if (verb == "RCPT" && refuseRecipients) writer.WriteLine("550 no such user");
                            else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                            else writer.WriteLine("250 ok");
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (SocketException)
                {
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
