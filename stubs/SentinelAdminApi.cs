// Stand-in for the dongle vendor's license manager Admin API, which no registry serves. It plays
// the license manager at 127.0.0.1:1947: the reply to every query is the XML in the file that the
// environment variable SENTINEL_LM_REPLY names, and without that file the manager is unreachable.
using System;
using System.IO;

namespace SafeNet.Sentinel
{
    public enum AdminStatus
    {
        StatusOk = 0,
        GeneralException = 1,
        LicenseManagerUnreachable = 2
    }

    public class AdminApi
    {
        private const string ReplyFileVariable = "SENTINEL_LM_REPLY";

        private readonly string _host;
        private readonly int _port;

        public AdminApi(string host, int port, string password)
        {
            _host = host;
            _port = port;
        }

        private string ReplyFile
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(ReplyFileVariable);
                bool local = _host == "127.0.0.1" || _host == "localhost";
                return local && _port == 1947 && !string.IsNullOrEmpty(path) && File.Exists(path) ? path : null;
            }
        }

        public AdminStatus connect()
        {
            return ReplyFile != null ? AdminStatus.StatusOk : AdminStatus.LicenseManagerUnreachable;
        }

        /// <summary>
        /// The scope and format are not applied: the whole reply file is the answer.
        /// </summary>
        public AdminStatus adminGet(string scope, string format, ref string result)
        {
            string path = ReplyFile;
            if (path == null)
                return AdminStatus.LicenseManagerUnreachable;

            result = File.ReadAllText(path);
            return AdminStatus.StatusOk;
        }
    }
}
