/*
 * Exact role name strings; as consts, their values compile into callers.
 */
namespace AI.Enterprise.Security.Entities;

public static class KnownRoleNames
{
    public const string ADMINISTRATOR = "Administrator";

    public const string SECURITY_MANAGER = "Security Manager";

    public const string PROJECT_MEMBER = "Project member";
}
