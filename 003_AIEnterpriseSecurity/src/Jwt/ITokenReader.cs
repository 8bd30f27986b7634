/*
 * Reads fields back from a token string: the subject, the token name, the creator, the issue and
 * expiry dates, the scope types and the raw claims. Each call takes the token itself, so no state
 * passes between calls.
 */
namespace AI.Enterprise.Security.Jwt;

using System;
using System.Collections.Generic;
using System.Security.Claims;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;

public interface ITokenReader
{
    Guid GetSubject(string token);

    string GetTokenName(string token);

    string GetCreatorName(string token);

    string GetCreatorEmail(string token);

    DateTime GetIssueDate(string token);

    DateTime GetExpirationDate(string token);

    AuthScopeType GetAuthScopeType(string token);

    IEnumerable<Claim> GetClaims(string token);

    AccessTokenScopeType GetAccessTokenScopeType(string token);
}
