/*
 * Sign-in request with LDAP user credentials, an optional provider id, the auth scope and a
 * remember-me flag.
 */
using System;

using AI.Enterprise.Contracts;

namespace AI.Enterprise.Security.Model
{
    public class ExternalLdapSignInModel
    {
        public Guid? ProviderId { get; set; }

        public string User     { get; set; }
        public string Password { get; set; }

        public AuthScopeType ScopeType { get; set; }

        public bool RememberMe { get; set; }
    }
}
