/*
 * HTTP header names for access tokens and authorization, and the Bearer scheme name.
 */
namespace AI.Enterprise.Security
{
    public static class HeadersConstants
    {
        public const string AccessTokenHeaderName = "Access-Token";
        public const string AuthorizationHeaderName = "Authorization";
        public const string BearerSchemeName = "Bearer";
    }
}
