/*
 * Empty base type from which the scheme-specific settings classes derive.
 */
namespace AI.Enterprise.Security.Settings
{
    public class AuthProviderSettings
    {
    }
}
