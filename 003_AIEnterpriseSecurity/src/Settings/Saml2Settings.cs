/*
 * SAML2 issuer, endpoint and certificate settings. Certificate contents are excluded from JSON, so
 * serialized settings carry only the file names and the signing password. The byte arrays must be
 * filled separately.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Settings
{
    public class Saml2Settings : AuthProviderSettings
    {

        public string Issuer               { get; set; }
        public string AllowedIssuer        { get; set; }
        public string SingleSignOnDestination { get; set; }
        public string SingleLogoutDestination { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public Saml2SignatureAlgorithm? SignatureAlgorithm { get; set; }

        [JsonIgnore]
        public byte[] SigningCertificateFile { get; set; }
        public string SigningCertificateFileName { get; set; }
        /// <summary>
        /// UnsealCredentials restores this field from stored settings when it holds the
        /// placeholder.
        /// </summary>
        public string SigningCertificatePassword { get; set; }

        [JsonIgnore]
        public byte[] SignatureValidationCertificateFile { get; set; }
        public string SignatureValidationCertificateFileName { get; set; }

        public bool ValidateResponse { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public Saml2NameIdPolicy NameIdPolicy { get; set; }

        public bool SignAuthnRequest { get; set; }

        public bool ExternalLogout { get; set; }

    }
}
