/*
 * Issues, tracks, refreshes and revokes JWTs for subjects, building them through ITokenBuilder and
 * recording them in IMemoryCache. The cache holds a per-subject set of access tokens, a
 * per-subject map from refresh token to the access token it is paired with, and one global set of
 * revoked tokens. Validation checks the revoked set and the scope claim. Refreshing rebinds a
 * refresh token to a new access token and revokes the old one, while subject-wide revocation walks
 * the tracked access tokens. The cached collections are mutated in place, each kind under its own
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.IdentityModel.Tokens;

namespace AI.Enterprise.Security.Jwt
{
    public class TokenService : ITokenService
    {
        private const string RevokedCacheEntryName = "revokedTokens";
        private const string RefreshCacheEntryName = "refreshToken";
        private const string AccessTokensCacheEntryName = "accessToken";
        /// <summary>
        /// One day: absolute expiry for access-token sets and sliding expiry for refresh maps; the
        /// revoked set is stored without expiry.
        /// </summary>
        private const byte CacheExpiredDays = 1;

        private readonly ITokenBuilder _tokenBuilder;
        private readonly IMemoryCache _memoryCache;
        private readonly ITokenReader _tokenReader;
        /// <summary>
        /// Only these scopes may be issued for Guid.Empty; CreateInternal throws
        /// UnauthorizedAccessException for any other.
        /// </summary>
        private readonly IEnumerable<AuthScopeType> _scopesWithoutSubject = new[] { AuthScopeType.EnterpriseUI, AuthScopeType.AccessTokenScopes };

        /// <summary>
        /// The cache hands back the same collection instance it stores, so every read-modify of a
        /// cached set or dictionary happens under its lock. Where locks nest, the order is access,
        /// then refresh, then revoked, and no path takes them in reverse.
        /// </summary>
        private readonly object _accessTokensLock = new object();
        private readonly object _refreshTokensLock = new object();
        private readonly object _revokedTokensLock = new object();

        public TokenService(ITokenBuilder tokenBuilder, IMemoryCache memoryCache, ITokenReader tokenReader)
        {
            _tokenBuilder = tokenBuilder;
            _memoryCache = memoryCache;
            _tokenReader = tokenReader;
        }

        public string Create(Guid subject, AuthScopeType scopeType, IDictionary<string, string> additionalClaims = null)
        {
            // Access-token-scope tokens go through CreateByAccessToken, which adds the scopes
            // claim.
            if (scopeType == AuthScopeType.AccessTokenScopes)
            {
                throw new InvalidOperationException();
            }

            var claims = new List<Claim>();
            var token = CreateInternal(claims, subject, scopeType, additionalClaims)
                .GetToken(subject, claims, scopeType);

            // The token is recorded per subject so RevokeBySubjects can find it later.
            string key = GetAccessTokenCacheKey(subject);
            lock (_accessTokensLock)
            {
                bool exists = _memoryCache.TryGetValue(key, out HashSet<string> accessTokens);

                if (!exists)
                {
                    _memoryCache.CreateEntry(key);
                    accessTokens = new HashSet<string>();

                    // The set is cached before the token is added; because the cache keeps this
                    // same instance, the add below is visible to later lookups. The one-day expiry
                    // counts from the set's creation, so the whole set drops out at once.
                    _memoryCache.Set(key, accessTokens, TimeSpan.FromDays(CacheExpiredDays));
                }

                accessTokens.Add(token);
            }

            return token;
        }

        public string CreateByAccessToken(Guid subject, AuthScopeType scopeType, AccessTokenScopeType accessScopes, IDictionary<string, string> additionalClaims = null)
        {
            if (scopeType != AuthScopeType.AccessTokenScopes)
            {
                throw new InvalidOperationException("Unknown scope type");
            }

            var claims = new List<Claim>();
            // These tokens are not recorded in the access-token set, so RevokeBySubjects does not
            // reach them.
            return CreateInternal(claims, subject, scopeType, additionalClaims)
                .BuildAccessTokenScopes(claims, accessScopes)
                .GetToken(subject, claims, scopeType);
        }

        public string CreateRefreshToken(Guid subject, AuthScopeType scopeType, string accessToken, IDictionary<string, string> additionalClaims = null)
        {
            var claims = new List<Claim>();
            var token = CreateInternal(claims, subject, scopeType, additionalClaims)
                .GetToken(subject, claims, scopeType);

            // Refresh tokens are tracked per subject as refresh token to current access token;
            // ValidateRefreshToken checks that pairing and RefreshInternal rewrites it.
            string key = GetRefreshCacheKey(subject);
            lock (_refreshTokensLock)
            {
                bool exists = _memoryCache.TryGetValue(key, out Dictionary<string, string> refreshTokens);
                if (!exists)
                {
                    _memoryCache.CreateEntry(key);
                    refreshTokens = new Dictionary<string, string>();
                    _memoryCache.Set(key, refreshTokens, new MemoryCacheEntryOptions { SlidingExpiration = TimeSpan.FromDays(CacheExpiredDays) });
                }

                // TryAdd keeps the existing pairing if the same token string is produced again.
                refreshTokens.TryAdd(token, accessToken);
            }

            return token;
        }

        public string CreateInternalToken(Guid subject)
        {
            var claims = new List<Claim>();
            AuthScopeType scopeType = AuthScopeType.Internal;

            // Skips the Guid.Empty check and additional claims, and the result is not cached
            // anywhere.
            return _tokenBuilder.BuildScope(claims, scopeType)
                .GetToken(subject, claims, scopeType);
        }

        public void Invalidate(string token)
        {
            InvalidateInternal(token, true);
        }

        public void ValidateToken(string token)
        {
            // A missing revoked set means nothing has been revoked yet; only the Contains check is
            // guarded by the lock.
            _memoryCache.TryGetValue(RevokedCacheEntryName, out HashSet<string> revokedTokens);

            if (revokedTokens != null)
            {
                lock (_revokedTokensLock)
                {
                    if (revokedTokens.Contains(token))
                    {
                        throw new UnauthorizedAccessException("Token was revoked");
                    }
                }
            }

            // A token without a scope claim throws InvalidOperationException from the reader, and
            // an unknown scope reads as None and throws here. Signature and lifetime are not
            // checked by this method.
            var type = _tokenReader.GetAuthScopeType(token);
            if (type == AuthScopeType.None)
            {
                throw new SecurityTokenValidationException("TokenInvalid");
            }
        }

        public bool ValidateTokenSilent(string token)
        {
            // Any exception, including one from a malformed token, becomes false.
            try
            {
                ValidateToken(token);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public void ValidateRefreshToken(Guid subject, string token)
        {
            string key = GetRefreshCacheKey(subject);
            lock (_refreshTokensLock)
            {
                // If the subject's map has expired after a day without being read, every refresh
                // token of that subject fails here.
                if (_memoryCache.TryGetValue(key, out Dictionary<string, string> refreshTokens))
                {
                    if (refreshTokens.ContainsKey(token))
                    {
                        return;
                    }
                }
            }

            throw new UnauthorizedAccessException("Token was revoked");
        }

        public string Refresh(Guid subject, AuthScopeType scopeType, string refreshToken, IDictionary<string, string> additionalClaims = null)
        {
            // Create records the new token in the subject's access set before the refresh pairing
            // is updated.
            var token = Create(subject, scopeType, additionalClaims);
            return RefreshInternal(token, subject, refreshToken);
        }

        public string RefreshByAccessToken(Guid subject, AuthScopeType scopeType, string refreshToken,
            AccessTokenScopeType accessScopes, IDictionary<string, string> additionalClaims = null)
        {
            var token = CreateByAccessToken(subject, scopeType, accessScopes, additionalClaims);
            return RefreshInternal(token, subject, refreshToken);
        }

        private ITokenBuilder CreateInternal(
            List<Claim> claims,
            Guid subject,
            AuthScopeType scopeType,
            IDictionary<string, string> additionalClaims = null)
        {
            // Guid.Empty passes only with EnterpriseUI or AccessTokenScopes; any other scope
            // throws before claims are added.
            if (subject == Guid.Empty && !_scopesWithoutSubject.Contains(scopeType))
            {
                throw new UnauthorizedAccessException();
            }

            return _tokenBuilder.BuildScope(claims, scopeType)
                .BuildAdditionalClaims(claims, additionalClaims);
        }

        private string GetRefreshCacheKey(Guid subject)
        {
            return $"{RefreshCacheEntryName}_{subject}";
        }

        private string GetAccessTokenCacheKey(Guid subject)
        {
            return $"{AccessTokensCacheEntryName}_{subject}";
        }

        private void InvalidateInternal(string token, bool removeRefreshTokens = false)
        {
            // GetSubject throws for a token without a GUID sub claim, so such a token is never
            // added to the revoked set.
            Guid subject = _tokenReader.GetSubject(token);
            HashSet<string> revokedTokens = GetOrCreateRevokedTokens();
            lock (_revokedTokensLock)
            {
                revokedTokens.Add(token);
            }

            // Invalidate removes the refresh tokens bound to this token; RefreshInternal passes
            // false because it rebinds the same refresh token right after.
            if (removeRefreshTokens)
            {
                RemoveRefreshTokens(subject, token);
            }
        }

        private HashSet<string> GetOrCreateRevokedTokens()
        {
            // Pruning runs on each call and parses every stored token, so its cost grows with the
            // size of the set.
            lock (_revokedTokensLock)
            {
                bool exists = _memoryCache.TryGetValue(RevokedCacheEntryName, out HashSet<string> revokedTokens);

                if (exists)
                {
                    // Each revoked token is kept until it expires, rather than the whole list for a day.
                    revokedTokens.RemoveWhere(revoked => _tokenReader.GetExpirationDate(revoked) <= DateTime.UtcNow);
                    return revokedTokens;
                }

                _memoryCache.CreateEntry(RevokedCacheEntryName);
                revokedTokens = new HashSet<string>();

                // Stored with no expiry option, so the set is bounded only by the pruning above.
                _memoryCache.Set(RevokedCacheEntryName, revokedTokens);

                return revokedTokens;
            }
        }

        private string RefreshInternal(string token, Guid subject, string refreshToken)
        {
            string key = GetRefreshCacheKey(subject);
            lock (_refreshTokensLock)
            {
                // An unknown refresh token leaves the cache untouched, and the new token is still
                // returned.
                if (_memoryCache.TryGetValue(key, out Dictionary<string, string> refreshTokens) &&
                    refreshTokens.TryGetValue(refreshToken, out string oldAccessToken))
                {
                    // Equal strings mean nothing changed. Otherwise the old access token is
                    // revoked and the refresh token now points at the new one, so a second refresh
                    // revokes the token issued by the first.
                    if (token != oldAccessToken)
                    {
                        InvalidateInternal(refreshTokens[refreshToken], false);
                        refreshTokens[refreshToken] = token;
                    }
                }
            }

            return token;
        }

        public void RevokeBySubjects(IReadOnlyCollection<Guid> subjects)
        {
            // Fetching the set also prunes expired revocations.
            HashSet<string> revokedTokens = GetOrCreateRevokedTokens();

            foreach (var subject in subjects)
            {
                string key = GetAccessTokenCacheKey(subject);

                if (_memoryCache.TryGetValue(key, out HashSet<string> accessTokens))
                {
                    lock (_accessTokensLock)
                    {
                        // Iterates a copy because the loop removes from the same set.
                        foreach (string accessToken in accessTokens.ToArray())
                        {
                            lock (_revokedTokensLock)
                            {
                                revokedTokens.Add(accessToken);
                            }
                            accessTokens.Remove(accessToken);

                            // Refresh tokens paired with each revoked access token are dropped
                            // too, so they then fail ValidateRefreshToken.
                            RemoveRefreshTokens(subject, accessToken);
                        }
                    }
                }
            }
        }

        private void RemoveRefreshTokens(Guid subject, string accessToken)
        {
            string key = GetRefreshCacheKey(subject);
            lock (_refreshTokensLock)
            {
                bool exists = _memoryCache.TryGetValue(key, out Dictionary<string, string> refresh);
                if (exists)
                {
                    // Materialised first so the removals don't run inside an enumeration of the
                    // same dictionary; every refresh token paired with this access token is
                    // removed.
                    var tokens = refresh
                        .Where(kvp => kvp.Value == accessToken)
                        .ToArray();

                    foreach (var kvp in tokens)
                    {
                        refresh.Remove(kvp.Key);
                    }
                }
            }
        }
    }
}
