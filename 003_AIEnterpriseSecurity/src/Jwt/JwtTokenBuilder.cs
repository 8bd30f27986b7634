/*
 * Builds and signs HMAC-SHA256 JWTs. The Build methods each append claims to a caller-owned list
 * and return the builder for chaining. GetToken then adds the subject, stamps issue and expiry
 * times from a per-scope lifetime table, and serialises the token. The list is mutated in place,
 * so one list belongs to one token.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Security.Entities;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using System.Text;

namespace AI.Enterprise.Security.Jwt
{
    public class JwtTokenBuilder : ITokenBuilder
    {
        private readonly string _secretKey;
        private readonly string _issuer;
        private readonly string _audience;
        /// <summary>
        /// Lifetimes keyed by the AuthScopeType name as text, e.g. "Internal"; read only by
        /// GetLifetime.
        /// </summary>
        private readonly IDictionary<string, TimeSpan> _lifeTimes;

        public JwtTokenBuilder(string secretKey,
                               string issuer,
                               string audience,
                               IDictionary<string, TimeSpan> lifeTimes)
        {
            // Empty strings are rejected like null, each with ArgumentNullException.
            if (string.IsNullOrEmpty(secretKey))
                throw new ArgumentNullException(nameof(secretKey));

            if (string.IsNullOrEmpty(issuer))
                throw new ArgumentNullException(nameof(issuer));

            if (string.IsNullOrEmpty(audience))
                throw new ArgumentNullException(nameof(audience));

            _secretKey = secretKey;
            _issuer = issuer;
            _audience = audience;
            _lifeTimes = lifeTimes ?? throw new ArgumentNullException(nameof(lifeTimes));
        }

        public ITokenBuilder BuildScope(IList<Claim> claims, AuthScopeType scopeType)
        {
            claims.Add(new Claim(ClaimsConstants.AuthScopeClaimName, scopeType.ToString()));
            return this;
        }

        public ITokenBuilder BuildAccessTokenScopes(IList<Claim> claims, AccessTokenScopeType scopes)
        {
            // Stored as the enum's ToString text, which TokenReader.GetAccessTokenScopeType parses
            // back with Enum.TryParse.
            claims.Add(new Claim(ClaimsConstants.AccessScopes, scopes.ToString()));
            return this;
        }

        public ITokenBuilder BuildAdditionalClaims(IList<Claim> claims, IDictionary<string, string> additionalClaims)
        {
            if (additionalClaims is null)
            {
                return this;
            }

            foreach ((string key, string value) in additionalClaims)
            {
                // A null key or value throws BadRequest; claims added earlier in the loop stay in
                // the list.
                if (key is null || value is null)
                {
                    throw new EnterpriseApiException($"JWT Token building error. Claim without key or value not supported. Claim key: {key} Claim value: {value}",
                        HttpStatusCode.BadRequest);
                }

                claims.Add(new Claim(key, value));
            }

            return this;
        }

        public string GetToken(Guid subject, IList<Claim> claims, AuthScopeType scopeType)
        {
            byte[] secretBytes = Encoding.UTF8.GetBytes(_secretKey);
            SymmetricSecurityKey securityKey = new SymmetricSecurityKey(secretBytes);

            claims.Add(new Claim(JwtRegisteredClaimNames.Sub, subject.ToString()));
            SigningCredentials creds = new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256);
            // Not-before, expiry and issued-at all come from UtcNow, read at slightly different
            // moments. With a one-hour lifetime, exp is one hour after iat. GetLifetime throws
            // before any token is written if the scope has no entry.
            JwtPayload payload = new JwtPayload(_issuer, _audience, claims, DateTime.UtcNow, DateTime.UtcNow.Add(GetLifetime(scopeType)), DateTime.UtcNow);
            JwtSecurityToken jwtToken = new JwtSecurityToken(new JwtHeader(creds), payload);
            
            return new JwtSecurityTokenHandler().WriteToken(jwtToken);
        }

        private TimeSpan GetLifetime(AuthScopeType scopeType)
        {
            // A missing lifetime ends in BadRequest rather than falling back to a default
            // lifetime.
            if (_lifeTimes.TryGetValue(scopeType.ToString(), out TimeSpan lifetime))
            {
                return lifetime;
            }

            throw new EnterpriseApiException($"Lifetime for scope {scopeType} is not exists",
                HttpStatusCode.BadRequest);
        }
    }
}
