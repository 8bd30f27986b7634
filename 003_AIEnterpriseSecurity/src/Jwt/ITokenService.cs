/*
 * Issues, validates, refreshes and revokes tokens for a subject Guid. The Create and Refresh
 * variants mirror each other, with the ByAccessToken forms adding an AccessTokenScopeType, and the
 * optional extra claims default to null.
 */
namespace AI.Enterprise.Security.Jwt;

using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;

public interface ITokenService
{
    string Create(Guid subject, AuthScopeType scopeType, IDictionary<string, string> additionalClaims = null);

    string CreateByAccessToken(Guid subject, AuthScopeType scopeType, AccessTokenScopeType accessScopes, IDictionary<string, string> additionalClaims = null);

    string CreateRefreshToken(Guid subject, AuthScopeType scopeType, string accessToken, IDictionary<string, string> additionalClaims = null);

    string CreateInternalToken(Guid subject);

    void Invalidate(string token);

    void ValidateToken(string token);

    /// <summary>
    /// A bool-returning counterpart of ValidateToken, which returns nothing.
    /// </summary>
    bool ValidateTokenSilent(string token);

    void ValidateRefreshToken(Guid subject, string token);

    string Refresh(Guid subject, AuthScopeType scopeType, string refreshToken, IDictionary<string, string> additionalClaims = null);

    string RefreshByAccessToken(Guid subject, AuthScopeType scopeType, string refreshToken, AccessTokenScopeType accessScopes, IDictionary<string, string> additionalClaims = null);

    /// <summary>
    /// Takes a collection of subjects, so many can be revoked in one call.
    /// </summary>
    void RevokeBySubjects(IReadOnlyCollection<Guid> subjects);
}
