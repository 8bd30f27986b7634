/*
 * Converts OpenID Connect response types between the OpenIdResponseType enum and the protocol
 * strings held in AuthConstants. The two methods are inverses for the eight named values. A type
 * read as a string, mapped to the enum and back, therefore yields the same constant.
 */
using AI.Enterprise.Security.Constants;
using AI.Enterprise.Security.Settings;

namespace AI.Enterprise.Security.Mappers
{
    public static class OpenIdResponseTypeMapper
    {
        /// <summary>
        /// Matching is exact and case-sensitive against the constants. Null or any string not equal
        /// to one of them, including one that differs only in letter case, falls back to Code
        /// without error.
        /// </summary>
        public static OpenIdResponseType MapResponseType(string responseType)
        {
            return responseType switch
            {
                AuthConstants.OpenIdConnect.CodeResponseType => OpenIdResponseType.Code,
                AuthConstants.OpenIdConnect.CodeIdTokenResponseType => OpenIdResponseType.CodeIdToken,
                AuthConstants.OpenIdConnect.CodeIdTokenTokenResponseType => OpenIdResponseType.CodeIdTokenToken,
                AuthConstants.OpenIdConnect.CodeTokenResponseType => OpenIdResponseType.CodeToken,
                AuthConstants.OpenIdConnect.IdTokenResponseType => OpenIdResponseType.IdToken,
                AuthConstants.OpenIdConnect.IdTokenTokenResponseType => OpenIdResponseType.IdTokenToken,
                AuthConstants.OpenIdConnect.NoneResponseType => OpenIdResponseType.None,
                AuthConstants.OpenIdConnect.TokenResponseType => OpenIdResponseType.Token,
                _ => OpenIdResponseType.Code
            };
        }

        /// <summary>
        /// Any enum value outside the eight named members, for example one cast from an integer,
        /// maps to the code response type string.
        /// </summary>
        public static string MapResponseType(OpenIdResponseType responseType)
        {
            return responseType switch
            {
                OpenIdResponseType.Code => AuthConstants.OpenIdConnect.CodeResponseType,
                OpenIdResponseType.CodeIdToken => AuthConstants.OpenIdConnect.CodeIdTokenResponseType,
                OpenIdResponseType.CodeIdTokenToken => AuthConstants.OpenIdConnect.CodeIdTokenTokenResponseType,
                OpenIdResponseType.CodeToken => AuthConstants.OpenIdConnect.CodeTokenResponseType,
                OpenIdResponseType.IdToken => AuthConstants.OpenIdConnect.IdTokenResponseType,
                OpenIdResponseType.IdTokenToken => AuthConstants.OpenIdConnect.IdTokenTokenResponseType,
                OpenIdResponseType.None => AuthConstants.OpenIdConnect.NoneResponseType,
                OpenIdResponseType.Token => AuthConstants.OpenIdConnect.TokenResponseType,
                _ => AuthConstants.OpenIdConnect.CodeResponseType
            };
        }
    }
}
