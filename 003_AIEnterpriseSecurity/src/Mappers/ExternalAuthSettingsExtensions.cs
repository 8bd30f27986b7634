/*
 * Restores stored secrets into incoming OpenID, SAML2 and LDAP settings: a secret field equal to
 * AuthConstants.DummyCredentials is replaced by the same field from the stored settings. The
 * incoming object is changed in place and returned. A null input returns null, and with no stored
 * settings the input comes back as is, placeholder included.
 */
using AI.Enterprise.Security.Constants;
using AI.Enterprise.Security.Settings;

namespace AI.Enterprise.Security.Mappers
{
    public static class ExternalAuthSettingsExtensions
    {
        public static OpenIdSettings UnsealCredentials(this OpenIdSettings settings, OpenIdSettings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Only an exact match with the placeholder is replaced; any other value is kept as the
            // new secret.
            if (settings.ClientSecret == AuthConstants.DummyCredentials)
            {
                settings.ClientSecret = settingsFromStore.ClientSecret;
            }

            return settings;
        }

        public static Saml2Settings UnsealCredentials(this Saml2Settings settings, Saml2Settings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Same rule, applied to the signing certificate password.
            if (settings.SigningCertificatePassword == AuthConstants.DummyCredentials)
            {
                settings.SigningCertificatePassword = settingsFromStore.SigningCertificatePassword;
            }

            return settings;
        }

        public static LdapSettings UnsealCredentials(this LdapSettings settings, LdapSettings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Same rule, applied to the root user password.
            if (settings.RootUserPassword == AuthConstants.DummyCredentials)
            {
                settings.RootUserPassword = settingsFromStore.RootUserPassword;
            }

            return settings;
        }
    }
}
