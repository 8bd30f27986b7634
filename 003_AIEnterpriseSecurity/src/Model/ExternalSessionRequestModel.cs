/*
 * Request naming an optional provider id and session id, together with the auth scope to use.
 */
using System;

using AI.Enterprise.Contracts;

namespace AI.Enterprise.Security.Model
{
    public class ExternalSessionRequestModel
    {
        public Guid? ProviderId { get; set; }

        public Guid? SessionId { get; set; }

        public AuthScopeType ScopeType { get; set; }
    }
}
