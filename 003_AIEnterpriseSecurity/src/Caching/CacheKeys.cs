/*
 * Holds the string keys for cached user, role, project and permission data, so that code that
 * stores an entry and code that reads or resets it agree on the same text.
 */
namespace AI.Enterprise.Security.Caching
{
    /// <summary>
    /// Keys are compared as plain strings, so case matters: UserInfo, UserInfos and GlobalMembers
    /// use camel case while the rest are all lower case.
    /// </summary>
    public static class CacheKeys
    {
        public const string User = "user";

        public const string Users = "users";

        public const string UserInfo = "userInfo";

        public const string UserInfos = "userInfos";

        public const string UserProjects = "userprojects";

        public const string UserProjectRoles = "userprojectroles";

        public const string UserGlobalRoles = "userglobalroles";

        public const string UserProjectPermissions = "userprojectpermissions";

        public const string UserPermissions = "userpermissions";

        public const string Roles = "roles";

        public const string RolePermissions = "rolepermissions";

        public const string ProjectMembers = "projectmembers";

        public const string ProjectPermissions = "projectpermissions";

        public const string ProjectAllowedPermissionsTypes = "projectallowedpermissionstypes";

        public const string GlobalMembers = "globalMembers";
    }
}
