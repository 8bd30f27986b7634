/*
 * Links a user id to a role id with no project attached, recording how the role was assigned.
 */
using System;
using AI.Enterprise.Contracts.Entities;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Security.Entities
{
    public class GlobalMember : Entity
    {
        public long Id { get; set; }

        public Guid UserId { get; set; }

        public long RoleId { get; set; }

        public RoleAssignedBy AssignedBy { get; set; }
    }
}
