namespace PoSMTP
{
    /// <summary>
    /// One SMTP server of the list the settings keep per sender domain
    /// ("@domain/host/port/ssl/maxMB", RegiHelperSrc.SMTPServers).
    /// </summary>
    public struct structSMTPHost
    {
        public string strHost;
        public int port;
        public bool isUseSSL;
        /// <summary>The largest attachment total the server takes, in MB; 0: unlimited.</summary>
        public int MaxCapaMB;
    }
}
