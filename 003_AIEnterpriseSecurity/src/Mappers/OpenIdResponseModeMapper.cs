/*
 * Translates OpenID Connect response modes between the OpenIdResponseMode enum and the protocol
 * strings in AuthConstants, in both directions.
 */
using System.Text.Json.Serialization;

using AI.Enterprise.Security.Constants;
using AI.Enterprise.Security.Settings;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Mappers
{
    public static class OpenIdResponseModeMapper
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Null or any unrecognized value, such as a mistyped
        /// mode, falls back to Query instead of throwing.
        /// </summary>
        public static OpenIdResponseMode MapResponseMode(string responseMode)
        {
            return responseMode switch
            {
                AuthConstants.OpenIdConnect.QueryResponseMode => OpenIdResponseMode.Query,
                AuthConstants.OpenIdConnect.FormPostResponseMode => OpenIdResponseMode.FormPost,
                AuthConstants.OpenIdConnect.FragmentResponseMode => OpenIdResponseMode.Fragment,
                _ => OpenIdResponseMode.Query
            };
        }

        /// <summary>
        /// An enum value outside the three named members, such as one cast from an integer, maps
        /// back to the query mode string.
        /// </summary>
        public static string MapResponseMode(OpenIdResponseMode responseMode)
        {
            return responseMode switch
            {
                OpenIdResponseMode.Query => AuthConstants.OpenIdConnect.QueryResponseMode,
                OpenIdResponseMode.FormPost => AuthConstants.OpenIdConnect.FormPostResponseMode,
                OpenIdResponseMode.Fragment => AuthConstants.OpenIdConnect.FragmentResponseMode,
                _ => AuthConstants.OpenIdConnect.QueryResponseMode
            };
        }
    }
}
