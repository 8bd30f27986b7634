/*
 * Mutable auth session state that holds the user, the provider, the scope, the return URL, and
 * both internal and external tokens.
 */
namespace AI.Enterprise.Security.Contracts;

using System;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts.Enums;

public interface IAuthSession
{
    Guid Id { get; set; }

    Guid? ProviderId { get; set; }

    AuthScopeType ScopeType { get; set; }

    AuthProviderScheme? Scheme { get; set; }

    User User { get; set; }

    DateTime StartDate { get; }

    /// <summary>
    /// There is no setter here, so through this interface the value changes only via Expose().
    /// </summary>
    bool Exposed { get; }

    string ReturnUrl { get; set; }

    InternalAuthToken InternalToken { get; set; }

    IAuthToken ExternalToken { get; set; }

    void Expose();
}
