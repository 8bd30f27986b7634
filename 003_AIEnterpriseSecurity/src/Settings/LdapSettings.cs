/*
 * LDAP connection, bind and search settings, including an interval for user synchronization.
 */
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Settings
{
    public class LdapSettings : AuthProviderSettings
    {
        public string Host { get; set; }
        public int    Port { get; set; }

        public int  SslPort { get; set; }
        public bool UseSsl  { get; set; }

        public string BaseDn { get; set; }

        public string RootUserDn       { get; set; }
        public string RootUserPassword { get; set; }

        public string SearchFilter { get; set; }

        public TimeSpan SyncUsersInterval { get; set; }

        /// <summary>
        /// Every member is a string, number, bool or TimeSpan, so the copy shares no mutable state
        /// with the original.
        /// </summary>
        public LdapSettings ShallowCopy()
        {
            return (LdapSettings)MemberwiseClone();
        }
    }
}
