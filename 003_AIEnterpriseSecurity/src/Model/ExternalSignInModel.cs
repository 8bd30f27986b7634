/*
 * External sign-in request: an optional provider id, a return URL and the auth scope.
 */
using System;

using AI.Enterprise.Contracts;

namespace AI.Enterprise.Security.Model
{
    public class ExternalSignInModel
    {
        public Guid? ProviderId { get; set; }

        public string ReturnUrl { get; set; }

        public AuthScopeType ScopeType { get; set; }
    }
}
