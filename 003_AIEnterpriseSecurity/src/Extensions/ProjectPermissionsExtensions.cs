/*
 * Converts project permissions between the stored entity, which keeps one PermissionType flag
 * value, and the model, which keeps an array, using ToArray and ToFlag. Id, ProjectId and RoleId
 * copy across unchanged, and null maps to null.
 */
using AI.Enterprise.Security.Entities;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Security.Extensions
{
    public static class ProjectPermissionsExtensions
    {
        public static ProjectPermissionsModel ToModel(this ProjectPermissions projectPermissions)
        {
            return projectPermissions == null
                ? null
                : new ProjectPermissionsModel
                {
                    Id = projectPermissions.Id,
                    ProjectId = projectPermissions.ProjectId,
                    RoleId = projectPermissions.RoleId,
                    Permissions = projectPermissions.Permissions.ToArray(),
                };
        }

        /// <summary>
        /// Id is copied here, even though Equals on the entity ignores it.
        /// </summary>
        public static ProjectPermissions ToEntity(this ProjectPermissionsModel projectPermissions)
        {
            return projectPermissions == null
                ? null
                : new ProjectPermissions
                {
                    Id = projectPermissions.Id,
                    ProjectId = projectPermissions.ProjectId,
                    RoleId = projectPermissions.RoleId,
                    Permissions = projectPermissions.Permissions.ToFlag(),
                };
        }
    }
}
