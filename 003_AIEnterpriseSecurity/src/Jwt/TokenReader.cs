/*
 * Reads claims out of a JWT string without checking its signature or lifetime; those checks are
 * configured in JwtConfigurationHelper. Each public method parses the token afresh through
 * ReadToken and then pulls one claim via GetClaim, converting it to a GUID, date or enum where
 * needed.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace AI.Enterprise.Security.Jwt
{
    public class TokenReader : ITokenReader
    {
        public Guid GetSubject(string token)
        {
            var jwtToken = ReadToken(token);

            // A missing or non-GUID sub claim ends in InvalidOperationException.
            if (Guid.TryParse(GetClaim(jwtToken.Payload, JwtRegisteredClaimNames.Sub), out Guid subject))
            {
                return subject;
            }

            throw new InvalidOperationException("TokenInvalid");
        }

        public string GetTokenName(string token)
        {
            var jwtToken = ReadToken(token);
            return GetClaim(jwtToken.Payload, JwtRegisteredClaimNames.GivenName);
        }

        public string GetCreatorName(string token)
        {
            var jwtToken = ReadToken(token);
            return GetClaim(jwtToken.Payload, ClaimsConstants.CreatorName);
        }

        public string GetCreatorEmail(string token)
        {
            JwtSecurityToken jwtToken = ReadToken(token);
            return GetClaim(jwtToken.Payload, JwtRegisteredClaimNames.Email);
        }

        public DateTime GetIssueDate(string token)
        {
            return GetDate(token, JwtRegisteredClaimNames.Iat);
        }

        public DateTime GetExpirationDate(string token)
        {
            return GetDate(token, JwtRegisteredClaimNames.Exp);
        }

        public AuthScopeType GetAuthScopeType(string token)
        {
            var jwtToken = ReadToken(token);
            var scope = GetClaim(jwtToken.Payload, ClaimsConstants.AuthScopeClaimName);

            // A missing scope claim throws, while text that is not an AuthScopeType name maps to
            // None, which TokenService.ValidateToken rejects. Numeric text also parses, as
            // Enum.TryParse allows.
            if (scope != null)
            {
                if (!Enum.TryParse(scope, out AuthScopeType type))
                {
                    return AuthScopeType.None;
                }

                return type;
            }

            throw new InvalidOperationException("TokenInvalid");
        }

        public IEnumerable<Claim> GetClaims(string token)
        {
            JwtSecurityToken jwtToken = ReadToken(token);
            return jwtToken.Claims;
        }

        public AccessTokenScopeType GetAccessTokenScopeType(string token)
        {
            var jwtToken = ReadToken(token);
            var scopes = GetClaim(jwtToken.Payload, ClaimsConstants.AccessScopes);

            // Same rule as GetAuthScopeType: no claim throws, and unparsable text gives None.
            if (scopes != null)
            {
                if (!Enum.TryParse(scopes, out AccessTokenScopeType scopesType))
                {
                    return AccessTokenScopeType.None;
                }

                return scopesType;
            }

            throw new InvalidOperationException("TokenInvalid");
        }

        private JwtSecurityToken ReadToken(string token)
        {
            // Malformed input makes ReadJwtToken throw before any claim is read.
            return new JwtSecurityTokenHandler().ReadJwtToken(token);
        }

        private string GetClaim(JwtPayload payload, string type)
        {
            // Returns null both when the claim is absent and when its value is null; non-string
            // values, such as numeric iat or exp, come back as their ToString text.
            if (!payload.ContainsKey(type))
            {
                return null;
            }

            return payload[type]?.ToString();
        }

        private DateTime GetDate(string token, string claim)
        {
            JwtSecurityToken jwtToken = ReadToken(token);
            // iat and exp hold seconds since the Unix epoch, so 3600 becomes one hour past the
            // epoch in UTC. Missing or non-numeric values give DateTime.MinValue instead of
            // throwing.
            if (!long.TryParse(GetClaim(jwtToken.Payload, claim), out long unixEpoch))
            {
                return DateTime.MinValue;
            }

            return EpochTime.DateTime(unixEpoch);
        }
    }
}
