using AI.Enterprise.Security.Settings;

namespace AI.Enterprise.Security.Mappers
{
    public static class OpenIdResponseTypeMapper
    {
        /// <summary>
        /// Matches the space-separated response_type string exactly, so word order and case matter:
        /// "id_token code" maps to Code, as do null and unknown values.
        /// </summary>
        public static OpenIdResponseType MapResponseType(string responseType)
        {
            return responseType switch
            {
                "code" => OpenIdResponseType.Code,
                "code id_token" => OpenIdResponseType.CodeIdToken,
                "code id_token token" => OpenIdResponseType.CodeIdTokenToken,
                "code token" => OpenIdResponseType.CodeToken,
                "id_token" => OpenIdResponseType.IdToken,
                "id_token token" => OpenIdResponseType.IdTokenToken,
                "none" => OpenIdResponseType.None,
                "token" => OpenIdResponseType.Token,
                _ => OpenIdResponseType.Code
            };
        }

        /// <summary>
        /// Round-trips with the string overload for every listed member; unlisted values give
        /// "code".
        /// </summary>
        public static string MapResponseType(OpenIdResponseType responseType)
        {
            return responseType switch
            {
                OpenIdResponseType.Code => "code",
                OpenIdResponseType.CodeIdToken => "code id_token",
                OpenIdResponseType.CodeIdTokenToken => "code id_token token",
                OpenIdResponseType.CodeToken => "code token",
                OpenIdResponseType.IdToken => "id_token",
                OpenIdResponseType.IdTokenToken => "id_token token",
                OpenIdResponseType.None => "none",
                OpenIdResponseType.Token => "token",
                _ => "code"
            };
        }
    }
}
