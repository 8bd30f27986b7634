/*
 * Stored authentication provider record with a numeric Id, a separate Guid SettingsId, its scheme,
 * an enabled switch, and creation and modification times.
 */
using System;
using AI.Enterprise.Contracts.Entities;
using Messages.DataContracts.Enums;


namespace AI.Enterprise.Security.Entities
{
    public class AuthProviderEntity : Entity
    {
        public long Id { get; set; }

        public Guid SettingsId { get; set; }

        public string Name { get; set; }

        public AuthProviderScheme Scheme { get; set; }

        public bool Enabled { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }
    }
}
