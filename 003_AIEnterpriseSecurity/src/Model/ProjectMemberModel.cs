/*
 * Immutable project membership pairing a full user with a role and a project. Newtonsoft fills it
 * through the marked constructor because the properties have no setters.
 */
using System;

using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Model
{
    public class ProjectMemberModel
    {
        public long Id { get; }

        public User User { get; }

        public long RoleId { get; }

        public Guid ProjectId { get; }

        [JsonConstructor]
        public ProjectMemberModel(long id, User user, long roleId, Guid projectId)
        {
            this.Id = id;
            this.User = user;
            this.RoleId = roleId;
            this.ProjectId = projectId;
        }

        /// <summary>
        /// Reads User.Id, so User must be non-null; the entity stores only the user's id.
        /// </summary>
        public ProjectMember ToProjectMember()
        {
            return new ProjectMember
            {
                Id = Id,
                RoleId = RoleId,
                UserId = User.Id,
                ProjectId = ProjectId
            };
        }
    }
}
