using System;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Contracts
{
    /// <summary>
    /// An external sign-in provider; SettingsId points to its scheme-specific settings.
    /// </summary>
    public class AuthProvider
    {
        public long Id { get; set; }

        public Guid SettingsId { get; set; }

        public string Name { get; set; }

        public AuthProviderScheme Scheme { get; set; }

        public bool Enabled { get; set; }
    }
}
