/*
 * Converts roles between the stored Role, which keeps permissions as one flag value, and
 * RoleModel, which keeps them as an array. The other four fields copy across as they are, and a
 * null role maps to null.
 */
using AI.Enterprise.Security.Entities;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Security.Extensions
{
    public static class RoleExtensions
    {
        public static RoleModel ToModel(this Role role)
        {
            return role == null
                ? null
                : new RoleModel
                {
                    Id = role.Id,
                    Name = role.Name,
                    IsAdmin = role.IsAdmin,
                    IsGlobal = role.IsGlobal,
                    Permissions = role.Permissions.ToArray(),
                };
        }

        /// <summary>
        /// The model's permissions are folded into one flag value by ToFlag.
        /// </summary>
        public static Role ToEntity(this RoleModel role)
        {
            return role == null
                ? null
                : new Role
                {
                    Id = role.Id,
                    Name = role.Name,
                    IsAdmin = role.IsAdmin,
                    IsGlobal = role.IsGlobal,
                    Permissions = role.Permissions.ToFlag(),
                };
        }
    }
}
