/*
 * Projection of a project membership that includes the project's name and is created through the
 * JSON-marked constructor. Only Id has a setter; role, project id and name are fixed once
 * constructed.
 */
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Projections
{
    public class ProjectMemberInfo
    {
        [JsonConstructor]
        public ProjectMemberInfo(long id, long roleId, Guid projectId, string projectName)
        {
            this.Id = id;
            this.RoleId = roleId;
            this.ProjectId = projectId;
            this.ProjectName = projectName;
        }

        public long Id
        {
            get; set;
        }

        public long RoleId { get; }

        public Guid ProjectId { get; }

        public string ProjectName { get; }
    }
}
