/*
 * Claim names used in tokens; sub, iat and exp are the standard JWT subject, issued-at and expiry
 * claims, and TokenName reuses the OpenID Connect given_name claim.
 */
namespace AI.Enterprise.Security
{
    public static class ClaimsConstants
    {
        public const string Subject = "sub";

        public const string AuthScopeClaimName = "AuthScope";

        public const string AccessScopes = "AccessScopes";

        public const string IssueDate = "iat";

        public const string ExpirationDate = "exp";

        public const string TokenName = "given_name";

        public const string CreatorName = "name";

        public const string CreatorEmail = "email";
    }
}
