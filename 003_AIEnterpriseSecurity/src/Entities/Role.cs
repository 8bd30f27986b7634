/*
 * Stored role with admin and global switches, and its permissions kept as a single PermissionType
 * flag value.
 */
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class Role : Entity, IHasNameEntity
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool IsAdmin { get; set; }

        public bool IsGlobal { get; set; }

        public PermissionType Permissions { get; set; }
    }
}
