/*
 * Fluent claim builder in which each Build step receives the caller's claim list and returns the
 * builder for chaining. GetToken then turns a subject, that list and a scope into a token string.
 */
namespace AI.Enterprise.Security.Jwt;

using System;
using System.Collections.Generic;
using System.Security.Claims;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;

public interface ITokenBuilder
{
    ITokenBuilder BuildScope(IList<Claim> claims, AuthScopeType scopeType);

    ITokenBuilder BuildAccessTokenScopes(IList<Claim> claims, AccessTokenScopeType scopes);

    ITokenBuilder BuildAdditionalClaims(IList<Claim> claims, IDictionary<string, string> additionalClaims);

    string GetToken(Guid subject, IList<Claim> claims, AuthScopeType scopeType);
}
