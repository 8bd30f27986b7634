/*
 * Defines the editable shape of an authentication provider and a Newtonsoft converter that reads
 * it. AuthProviderSettings is an empty base class, so the converter reads the scheme first. It
 * then uses the scheme to deserialize the settings as OpenIdSettings, Saml2Settings or
 * LdapSettings. Writing falls back to Newtonsoft's default serialization.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Enterprise.Security.Settings;

using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

using System;

namespace AI.Enterprise.Security.Model
{
    /// <summary>
    /// The class-level attribute sends every read through the converter below, which parses each
    /// property by hand. Property-level converters therefore apply only when writing.
    /// </summary>
    [JsonConverter(typeof(AuthProviderBaseModelConverter))]
    public class AuthProviderBaseModel
    {
        [JsonProperty("name")]
        [JsonConverter(typeof(HtmlEscapeConverter))]
        public string Name { get; set; }

        [JsonProperty("scheme")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme     Scheme { get; set; }

        [JsonProperty("settings")]
        public AuthProviderSettings Settings { get; set; }

        [JsonProperty("userMappings")]
        public UserMapping[] UserMappings { get; set; }

        [JsonProperty("roleMappings")]
        public RoleMapping[] RoleMappings { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }


    public sealed class AuthProviderBaseModelConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(AuthProviderBaseModel);
        }

        /// <summary>
        /// Returning false makes Newtonsoft write this type with its default contract, so WriteJson
        /// is never called.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// A JSON null yields a null model. Property names are matched case-insensitively, so
        /// "scheme" and "SCHEME" both match. A missing Enabled reads as false.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            try
            {
                var token = JObject.Load(reader);

                var model = new AuthProviderBaseModel
                {
                    Name = token.GetValue("Name", StringComparison.InvariantCultureIgnoreCase)?.ToObject<string>(),
                    Enabled = token.GetValue("Enabled", StringComparison.InvariantCultureIgnoreCase)?.ToObject<bool>() ?? false
                };

                var schemeValue        = token.GetValue("Scheme", StringComparison.InvariantCultureIgnoreCase)?.ToObject<AuthProviderScheme>();
                // Nested parts are turned back into text and parsed again with JsonConvert's
                // default settings, not with the serializer passed in.
                var settingsJson       = token.GetValue("Settings", StringComparison.InvariantCultureIgnoreCase)?.ToString();
                var userMappingsValue  = token.GetValue("UserMappings", StringComparison.InvariantCultureIgnoreCase)?.ToString();
                var roleMappingsValue  = token.GetValue("RoleMappings", StringComparison.InvariantCultureIgnoreCase)?.ToString();

                AuthProviderSettings settings = null;

                // Without a scheme no settings type can be chosen, so the whole model comes back
                // as null.
                if (schemeValue == null) return null;

                if (!string.IsNullOrEmpty(settingsJson) && schemeValue != null)
                {
                    // Example: scheme "Ldap" with settings {"Host":"h","Port":389} yields an
                    // LdapSettings. Any other scheme value leaves settings null.
                    settings = schemeValue switch
                    {
                        AuthProviderScheme.OpenId =>
                            JsonConvert.DeserializeObject<OpenIdSettings>(settingsJson),
                        AuthProviderScheme.Saml2 =>
                            JsonConvert.DeserializeObject<Saml2Settings>(settingsJson),
                        AuthProviderScheme.Ldap =>
                            JsonConvert.DeserializeObject<LdapSettings>(settingsJson),
                        _ => settings
                    };
                }

                // Absent mappings stay null; an empty JSON array gives an empty array.
                if (!string.IsNullOrEmpty(userMappingsValue))
                {
                    model.UserMappings = JsonConvert.DeserializeObject<UserMapping[]>(userMappingsValue);
                }

                if (!string.IsNullOrEmpty(roleMappingsValue))
                {
                    model.RoleMappings = JsonConvert.DeserializeObject<RoleMapping[]>(roleMappingsValue);
                }

                model.Scheme   = schemeValue.Value;
                model.Settings = settings;

                return model;
            }
            catch
            {
                // Any failure, such as an unknown scheme name or malformed settings, surfaces as
                // this JsonException with a fixed message and without the original exception.
                throw new JsonException("Couldn't map AuthProviderSettings object");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
