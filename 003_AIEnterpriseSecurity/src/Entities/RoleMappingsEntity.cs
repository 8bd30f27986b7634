/*
 * Ties a field and a string of values from an auth provider to an optional global role id.
 */
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class RoleMappingsEntity : Entity
    {
        public long Id { get; set; }

        public long AuthProviderId { get; set; }

        public string Field { get; set; }

        public string Values { get; set; }

        public long? GlobalRoleId { get; set; }
    }
}
