using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace ValdeFen
{
    /// <summary>
    /// Uploads a file to an FTP server (the lecture upload of the settings window), with progress in a
    /// progress bar and a cancel flag the upload checks between blocks.
    /// </summary>
    public class UtilFtp
    {
        /// <summary>Set by the cancel button; the running upload stops at its next block.</summary>
        public static bool doCancel = false;

        /// <summary>The folder on the server ("a/b"); "" for the log-in folder.</summary>
        public string ftpFolder = "";
        public ProgressBar objProgress;
        public bool usePassive = true;

        private readonly string host;
        private readonly string user;
        private readonly string password;
        private readonly string port;

        /// <summary>port: the port as typed; empty for 21.</summary>
        public UtilFtp(string host, string user, string password, string port)
        {
            this.host = host.Trim();
            this.user = user;
            this.password = password;
            this.port = port.Trim() == "" ? "21" : port.Trim();
        }

        private FtpWebRequest MakeRequest(string fileName, string method)
        {
            string folder = ftpFolder.Trim('/');
            string url = "ftp://" + host + ":" + port + "/" + (folder == "" ? "" : folder + "/") + Uri.EscapeDataString(fileName);
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = new NetworkCredential(user, password);
            request.UsePassive = usePassive;
            request.UseBinary = true;
            request.KeepAlive = false;
            return request;
        }

        /// <summary>
        /// Whether the file is already in the server's folder; dt gets its time there. False when the
        /// server has no such file; other errors are thrown.
        /// </summary>
        public bool GetFilesInfo(string fileName, ref DateTime dt)
        {
            FtpWebRequest request = MakeRequest(fileName, WebRequestMethods.Ftp.GetDateTimestamp);
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    dt = response.LastModified;
                    return true;
                }
            }
            catch (WebException ex)
            {
                FtpWebResponse response = ex.Response as FtpWebResponse;
                if (response != null && response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return false;
                throw;
            }
        }

        /// <summary>
        /// Uploads the file into the server's folder under its own name. True when the server has
        /// taken it all; false when cancelled (doCancel). Errors are thrown.
        /// </summary>
        public bool Upload(string localPath)
        {
            FileInfo file = new FileInfo(localPath);
            FtpWebRequest request = MakeRequest(file.Name, WebRequestMethods.Ftp.UploadFile);
            request.ContentLength = file.Length;

            if (objProgress != null)
            {
                objProgress.Minimum = 0;
                objProgress.Maximum = Math.Max(1, file.Length);
                objProgress.Value = 0;
                objProgress.Visibility = Visibility.Visible;
            }

            byte[] buffer = new byte[32 * 1024];
            long sent = 0;
            try
            {
                using (FileStream input = file.OpenRead())
                using (Stream output = request.GetRequestStream())
                {
                    int n;
                    while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Lets the window draw the progress and take a click on Cancel.
                        System.Windows.Forms.Application.DoEvents();
                        if (doCancel)
                        {
                            request.Abort();
                            return false;
                        }
                        output.Write(buffer, 0, n);
                        sent += n;
                        if (objProgress != null)
                            objProgress.Value = sent;
                    }
                }
            }
            catch (WebException) when (doCancel)
            {
                // Closing the aborted stream reports the abort.
                return false;
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                return response.StatusCode == FtpStatusCode.ClosingData || response.StatusCode == FtpStatusCode.FileActionOK;
            }
        }
    }
}
