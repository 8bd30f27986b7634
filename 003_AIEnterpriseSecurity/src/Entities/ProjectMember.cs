/*
 * Links a user to a role within one project, recording how the role was assigned; it has the same
 * shape as GlobalMember plus ProjectId.
 */
using System;
using AI.Enterprise.Contracts.Entities;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Security.Entities
{
    public class ProjectMember : Entity
    {
        public long Id { get; set; }

        public Guid ProjectId { get; set; }

        public Guid UserId { get; set; }

        public long RoleId { get; set; }

        public RoleAssignedBy AssignedBy { get; set; }
    }
}
