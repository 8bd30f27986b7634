/*
 * Collects the fixed strings of the authentication layer: default root credentials, parameter
 * names, token, scheme and claim names, LDAP filters and query templates, SAML 2.0 name formats
 * and signature algorithms, OpenID Connect response settings and endpoint paths.
 * UserMappingsDefaults is the only member built at run time; it combines the provider scheme and
 * user field enums into lookup keys.
 */
using System.Collections.Generic;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Security.Constants
{
    public static class AuthConstants
    {
        /// <summary>
        /// The default root name and password are the same literal.
        /// </summary>
        public const string DefaultRootPassword = "root";
        public const string DefaultRootName = "root";

        public const string ReturnUrl  = "returnUrl";
        public const string Scheme = "scheme";
        public const string ProviderId = "providerId";
        public const string AuthScopeType = "scopeType";

        public const string ApiError = "apiError";

        public const string SecurityTokenExpiredCode = "IDX10223";

        /// <summary>
        /// Fixed mask of five asterisks.
        /// </summary>
        public const string DummyCredentials = "*****";

        /// <summary>
        /// Default source fields for each provider scheme and user field. Keys are the scheme name
        /// and the UserMappingField name joined by '#', for example Ldap#Login. A value can list
        /// several names separated by ", ", as the e-mail entries do. The Ldap values are
        /// lower-cased with ToLowerInvariant, so Email becomes email, while the AD and
        /// OpenIdConnect values keep their case.
        /// </summary>
        public static readonly IDictionary<string, string> UserMappingsDefaults = new Dictionary<string, string>
        {
            {
                $"{AuthProviderScheme.Ldap}#{UserMappingField.UserName}",
                Claims.NameOpenIdConnect.ToLowerInvariant()
            },
            {
                $"{AuthProviderScheme.Ldap}#{UserMappingField.EmailAddress}",
                string.Join(", ", Claims.EmailAddress, Claims.Email).ToLowerInvariant()
            },
            {
                $"{AuthProviderScheme.Ldap}#{UserMappingField.Login}",
                Claims.Login.ToLowerInvariant()
            },
            {
                $"{AuthProviderScheme.AD}#{UserMappingField.UserName}",
                string.Join(", ", Claims.FirstName, Claims.LastName)
            },
            {
                $"{AuthProviderScheme.AD}#{UserMappingField.EmailAddress}",
                string.Join(", ", Claims.EmailAddress, Claims.Email)
            },
            {
                $"{AuthProviderScheme.AD}#{UserMappingField.Login}",
                Claims.Login
            },
            {
                $"{AuthProviderScheme.OpenIdConnect}#{UserMappingField.UserName}",
                LdapAttributes.Name
            },
            {
                $"{AuthProviderScheme.OpenIdConnect}#{UserMappingField.EmailAddress}",
                LdapAttributes.UserPrincipalName
            },
            {
                $"{AuthProviderScheme.OpenIdConnect}#{UserMappingField.Login}",
                LdapAttributes.SamAccountName
            }
        };

        /// <summary>
        /// OAuth 2.0 and OpenID Connect parameter names for the three kinds of token.
        /// </summary>
        public class Tokens
        {
            public const string IdToken = "id_token";
            public const string AccessToken = "access_token";
            public const string RefreshToken = "refresh_token";
        }

        /// <summary>
        /// Authentication scheme names; Saml2 is lower case, while the other two are capitalised.
        /// </summary>
        public class Schemas
        {
            public const string Cookies = "Cookies";
            public const string OpenIdConnect = "OpenIdConnect";
            public const string Saml2 = "saml2";
        }

        /// <summary>
        /// Claim type names. The three URI-valued ones match the standard WS-Federation identity
        /// claim types that System.Security.Claims.ClaimTypes also uses, and Sub has the same text
        /// as ClaimsConstants.Subject.
        /// </summary>
        public class Claims
        {
            public const string Sub = "sub";
            public const string NameOpenIdConnect =
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";
            public const string NameIdentifier =
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier";
            public const string UserName = "UserName";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string Name = "Name";
            public const string Login = "Login";
            public const string Email = "Email";
            public const string EmailAddress = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress";
        }

        public class LdapFilters
        {
            /// <summary>
            /// Written without outer parentheses, so it can fill the {2} slot of
            /// UserByFieldWithFilter, which adds them; SubDomainFilter already carries its own.
            /// </summary>
            public const string WindowsLDAPUserFilterDefault = "objectClass=user";

            public const string SubDomainFilter = "(objectClass=trustedDomain)";
        }

        public class LdapQueries
        {
            /// <summary>
            /// Composite format templates where {0} is the attribute and {1} the value. For
            /// example, string.Format(UserByField, "sAMAccountName", "user1") gives
            /// (sAMAccountName=user1), and the filtered form with {2} set to objectClass=user gives
            /// (&amp;(objectClass=user)(sAMAccountName=user1)).
            /// </summary>
            public static readonly string UserByField = "({0}={1})";

            public static readonly string UserByFieldWithFilter = "(&({2})({0}={1}))";
        }

        /// <summary>
        /// LDAP attribute names spelled as directory schemas spell them, mixed case included, such
        /// as sAMAccountName and objectGUID.
        /// </summary>
        public class LdapAttributes
        {
            public const string Cn = "cn";
            public const string Name = "name";
            public const string UserPrincipalName = "userPrincipalName";
            public const string ObjectSid = "objectSid";
            public const string ObjectGuid = "objectGUID";
            public const string SamAccountName = "sAMAccountName";
            public const string GivenName = "givenName";
            public const string TrustPartner = "trustPartner";
            public const string DistinguishedName = "distinguishedName";
            public const string DC = "dc";
        }

        /// <summary>
        /// SAML 2.0 NameID format URNs and XML Signature algorithm URIs for RSA with SHA-1, SHA-256
        /// and SHA-512, and for DSA with SHA-1.
        /// </summary>
        public class Saml2
        {
            public const string NameIdUnspecifiedPolicy = "urn:oasis:names:tc:SAML:2.0:nameid-format:unspecified";

            public const string NameIdPersistentPolicy = "urn:oasis:names:tc:SAML:2.0:nameid-format:persistent";

            public const string NameIdTransientPolicy = "urn:oasis:names:tc:SAML:2.0:nameid-format:transient";

            public const string NameIdEmailPolicy = "urn:oasis:names:tc:SAML:2.0:nameid-format:emailAddress";

            public const string RsaSha1SignAlg = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";

            public const string RsaSha256SignAlg = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

            public const string RsaSha512SignAlg = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512";

            public const string DsaSha1SignAlg = "http://www.w3.org/2000/09/xmldsig#dsa-sha1";
        }

        public class OpenIdConnect
        {
            public const string HttpClientName = "OpenIdHttpClient";

            public const string InvalidConfigurationCode = "IDX20803";

            /// <summary>
            /// Of the response types below, only code and none contain neither id_token nor token,
            /// so they are the only ones this message allows with the query response mode.
            /// </summary>
            public const string InconsistentResponseModeAndTypeConfiguration = "An OpenID Connect response cannot " +
                "contain an identity token or an access token when using response_mode=query";

            /// <summary>
            /// Response modes and response types as the OpenID Connect protocol spells them;
            /// combined types list their parts separated by single spaces.
            /// </summary>
            public const string QueryResponseMode = "query";

            public const string FormPostResponseMode = "form_post";

            public const string FragmentResponseMode = "fragment";

            public const string CodeResponseType = "code";

            public const string CodeIdTokenResponseType = "code id_token";

            public const string CodeIdTokenTokenResponseType = "code id_token token";

            public const string CodeTokenResponseType = "code token";

            public const string IdTokenResponseType = "id_token";

            public const string IdTokenTokenResponseType = "id_token token";

            public const string NoneResponseType = "none";

            public const string TokenResponseType = "token";
        }

        /// <summary>
        /// SSOCallback and SSOError are bare segments without a leading slash, while the other
        /// paths are rooted; the external sign-in paths share the /api/auth/external prefix.
        /// </summary>
        public class Urls
        {
            public const string SSOCallback = "sso-callback";
            public const string SSOError = "sso-error";

            public const string SignInUrl = "/api/auth/external/signin";
            public const string OpenIdSignInUrl = "/api/auth/external/signin-oidc";
            public const string OpenIdSignOutUrl = "/api/auth/external/signout-oidc";
            public const string Saml2SignInUrl = "/api/auth/external/signin-saml2";

            public const string UiLoginPath = "/ui/auth/login";
        }
    }
}
