/*
 * Stores the permission flags a role has in a project. Equality and hashing use ProjectId, RoleId
 * and Permissions but not Id, so two rows with different Id values and the same three fields count
 * as equal, for example in a HashSet.
 */
using System;
using AI.Common;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class ProjectPermissions : Entity, IEquatable<ProjectPermissions>
    {
        public long Id { get; set; }

        public Guid ProjectId { get; set; }

        public long RoleId { get; set; }

        public PermissionType Permissions { get; set; }

        public override int GetHashCode()
        {
            return AI.Common.HashCode.Compute(ProjectId, RoleId, Permissions);
        }

        public override bool Equals(object obj)
        {
            return obj is ProjectPermissions roleEntry && Equals(roleEntry);
        }

        /// <summary>
        /// Permissions is compared as one whole flag value, so a role with one extra flag is a
        /// different entry.
        /// </summary>
        public bool Equals(ProjectPermissions other)
        {
            return other != null &&
                   ProjectId == other.ProjectId &&
                   RoleId == other.RoleId &&
                   Permissions == other.Permissions;
        }
    }
}
