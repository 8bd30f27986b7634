/*
 * Assigns a string Value to one UserMappingField of an auth provider, identified by provider id.
 */
using AI.Enterprise.Contracts.Entities;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Security.Entities
{
    public class UserMappingsEntity : Entity
    {
        public long Id { get; set; }

        public long AuthProviderId { get; set; }

        public UserMappingField Field { get; set; }

        public string Value { get; set; }
    }
}
