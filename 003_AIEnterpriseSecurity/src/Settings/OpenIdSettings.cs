/*
 * OpenID Connect client settings. Response mode and type are stored in JSON as enum names, while
 * OpenIdResponseModeMapper and OpenIdResponseTypeMapper convert them to protocol strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Settings
{
    public class OpenIdSettings : AuthProviderSettings
    {
        public string                 Authority    { get; set; }
        public string                 ClientId     { get; set; }
        public string                 ClientSecret { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public OpenIdResponseMode ResponseMode { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public OpenIdResponseType ResponseType { get; set; }

        public bool ExternalLogout { get; set; }

    }
}
