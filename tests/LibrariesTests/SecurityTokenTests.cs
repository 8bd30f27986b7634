/*
 * Tests token creation, reading and validation with TokenService, TokenReader and JwtTokenBuilder,
 * together with the rules that link each auth scope to its refresh scope. xUnit builds a new
 * instance for each test, so every test gets its own service backed by a MemoryCache on a settable
 * clock. Tokens are created through the service, read back through the same reader, and checked
 * after refresh, invalidation and revocation by subject, whose records live in that cache. Token
 * lifetimes come from a table keyed by scope name.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Security.Claims;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Caching.Memory;
using SecurityTokenException = Microsoft.IdentityModel.Tokens.SecurityTokenException;
using Xunit;

namespace LibrariesTests
{
    public class SecurityTokenTests
    {
        /// <summary>
        /// The cache reads time from this clock, so a test can move cache time forward without
        /// waiting.
        /// </summary>
        private sealed class CacheClock : Microsoft.Extensions.Internal.ISystemClock
        {
            public DateTimeOffset UtcNow { get; set; } = DateTimeOffset.UtcNow;
        }

        /// <summary>
        /// The secret is 43 ASCII characters, 344 bits, which is above the 256-bit minimum for
        /// HMAC-SHA256 keys.
        /// </summary>
        private const string Secret = "a-test-secret-that-is-long-enough-for-hs256";
        /// <summary>
        /// Every test shares this static subject, but each one has its own cache, so revocations do
        /// not leak between tests.
        /// </summary>
        private static readonly Guid Subject = Guid.NewGuid();

        private readonly TokenReader _reader = new TokenReader();
        private readonly CacheClock _clock = new CacheClock();
        private readonly TokenService _service;

        public SecurityTokenTests()
        {
            var lifetimes = new Dictionary<string, TimeSpan>
            {
                ["Web"] = TimeSpan.FromMinutes(10),
                ["RefreshWeb"] = TimeSpan.FromHours(1),
                ["Internal"] = TimeSpan.FromMinutes(1),
                ["AccessTokenScopes"] = TimeSpan.FromDays(1),
            };
            // The reader is shared, so the tests decode tokens with the same reader the service
            // uses.
            _service = new TokenService(new JwtTokenBuilder(Secret, "issuer", "audience", lifetimes),
                new MemoryCache(new MemoryCacheOptions { Clock = _clock }), _reader);
        }

        [Fact]
        public void CreatedTokenReadsBackAndValidates()
        {
            // These claims come back through the reader's creator-name, creator-email and
            // token-name getters.
            var claims = new Dictionary<string, string> { ["name"] = "Alice", ["email"] = "alice@localhost", ["given_name"] = "ci token" };

            string token = _service.Create(Subject, AuthScopeType.Web, claims);
            // ValidateToken throws when a check fails, so getting past this line shows the
            // signature, issuer and audience were accepted.
            new JwtSecurityTokenHandler().ValidateToken(token, JwtConfigurationHelper.GetValidationParams("issuer", "audience", Secret), out _);

            Assert.Equal(Subject, _reader.GetSubject(token));
            Assert.Equal(AuthScopeType.Web, _reader.GetAuthScopeType(token));
            Assert.Equal("Alice", _reader.GetCreatorName(token));
            Assert.Equal("alice@localhost", _reader.GetCreatorEmail(token));
            Assert.Equal("ci token", _reader.GetTokenName(token));
            // Expiry minus issue time equals the 10-minute Web lifetime from the table.
            Assert.Equal(TimeSpan.FromMinutes(10), _reader.GetExpirationDate(token) - _reader.GetIssueDate(token));
            Assert.Contains(_reader.GetClaims(token), c => c.Type == "AuthScope" && c.Value == "Web");
            // A Web token carries no access-token scope claim, so reading one throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => _reader.GetAccessTokenScopeType(token));
            Assert.True(_service.ValidateTokenSilent(token));
            // The same token is rejected when the expected audience differs.
            Assert.ThrowsAny<SecurityTokenException>(() => new JwtSecurityTokenHandler().ValidateToken(token,
                JwtConfigurationHelper.GetValidationParams("issuer", "other audience", Secret), out _));
        }

        [Fact]
        public void RefreshReplacesTheAccessToken()
        {
            string access = _service.Create(Subject, AuthScopeType.Web);
            string refresh = _service.CreateRefreshToken(Subject, AuthScopeType.RefreshWeb, access);
            // ValidateRefreshToken signals failure by throwing, so this call passing means the
            // refresh token is valid.
            _service.ValidateRefreshToken(Subject, refresh);

            string renewed = _service.Refresh(Subject, AuthScopeType.Web, refresh, new Dictionary<string, string> { ["renewal"] = "1" });

            Assert.NotEqual(access, renewed);
            Assert.False(_service.ValidateTokenSilent(access));
            Assert.True(_service.ValidateTokenSilent(renewed));
            // A refresh token is bound to its subject and is refused for any other.
            Assert.Throws<UnauthorizedAccessException>(() => _service.ValidateRefreshToken(Guid.NewGuid(), refresh));
        }

        [Fact]
        public void InvalidateAndRevokeBySubjects()
        {
            string first = _service.Create(Subject, AuthScopeType.Web);
            string refresh = _service.CreateRefreshToken(Subject, AuthScopeType.RefreshWeb, first);
            string other = _service.Create(Guid.NewGuid(), AuthScopeType.Web);

            // Invalidating the access token also makes its refresh token fail.
            _service.Invalidate(first);
            Assert.False(_service.ValidateTokenSilent(first));
            Assert.Throws<UnauthorizedAccessException>(() => _service.ValidateRefreshToken(Subject, refresh));

            string second = _service.Create(Subject, AuthScopeType.Web, new Dictionary<string, string> { ["n"] = "2" });
            // Revocation covers every token of the listed subjects, including ones made after the
            // earlier invalidation, but not other subjects' tokens.
            _service.RevokeBySubjects(new[] { Subject });
            Assert.False(_service.ValidateTokenSilent(second));
            Assert.True(_service.ValidateTokenSilent(other));

            // A revoked token stays revoked after the cache has run for a day.
            _clock.UtcNow += TimeSpan.FromDays(1) + TimeSpan.FromSeconds(1);
            Assert.False(_service.ValidateTokenSilent(first));
        }

        [Fact]
        public void RefusedCreations()
        {
            // Viewer, which has no entry in the lifetimes table, is refused with a 400 error.
            var badRequest = Assert.Throws<EnterpriseApiException>(() => _service.Create(Subject, AuthScopeType.Viewer));
            Assert.Equal(HttpStatusCode.BadRequest, badRequest.StatusCode);
            Assert.Throws<UnauthorizedAccessException>(() => _service.Create(Guid.Empty, AuthScopeType.Web));
            // AccessTokenScopes is refused by Create, and CreateByAccessToken refuses Web, so each
            // method accepts only its own kind of scope.
            Assert.Throws<InvalidOperationException>(() => _service.Create(Subject, AuthScopeType.AccessTokenScopes));
            Assert.Throws<InvalidOperationException>(() => _service.CreateByAccessToken(Subject, AuthScopeType.Web, AccessTokenScopeType.ScanAgent));
            // A claim with a null value is refused with an API exception.
            Assert.Throws<EnterpriseApiException>(() => _service.Create(Subject, AuthScopeType.Web, new Dictionary<string, string> { ["k"] = null }));
        }

        [Fact]
        public void AccessAndInternalTokens()
        {
            string access = _service.CreateByAccessToken(Guid.Empty, AuthScopeType.AccessTokenScopes,
                AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins);
            string internalToken = _service.CreateInternalToken(Subject);

            Assert.Equal(AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins, _reader.GetAccessTokenScopeType(access));
            Assert.Equal(Guid.Empty, _reader.GetSubject(access));
            // IsInternal is true for the service's internal token and false for an access-token
            // token.
            Assert.True(internalToken.IsInternal(_reader));
            Assert.False(access.IsInternal(_reader));
        }

        [Fact]
        public void InitiatorTypeFollowsTheScope()
        {
            // This builder has its own lifetimes for just the three scopes used below, apart from
            // the service.
            var builder = new JwtTokenBuilder(Secret, "issuer", "audience", new Dictionary<string, TimeSpan> { ["AccessToken"] = TimeSpan.FromMinutes(1), ["RefreshAgent"] = TimeSpan.FromMinutes(1), ["Web"] = TimeSpan.FromMinutes(1) });
            string TokenOf(AuthScopeType scope)
            {
                var claims = new List<Claim>();
                // The same claims list goes to BuildScope and then GetToken, so the scope set by
                // BuildScope ends up in the signed token.
                return builder.BuildScope(claims, scope).GetToken(Subject, claims, scope);
            }

            // AccessToken and RefreshAgent scopes give an access-token initiator, and Web gives a
            // user initiator.
            Assert.Equal(InitiatorType.AccessToken, TokenExtensions.GetnInitiatorType(_reader, TokenOf(AuthScopeType.AccessToken)));
            Assert.Equal(InitiatorType.AccessToken, TokenExtensions.GetnInitiatorType(_reader, TokenOf(AuthScopeType.RefreshAgent)));
            Assert.Equal(InitiatorType.User, TokenExtensions.GetnInitiatorType(_reader, TokenOf(AuthScopeType.Web)));
            // A null reader or a blank token throws ArgumentNullException before any decoding.
            Assert.Throws<ArgumentNullException>(() => TokenExtensions.GetnInitiatorType(null, "t"));
            Assert.Throws<ArgumentNullException>(() => TokenExtensions.GetnInitiatorType(_reader, " "));
        }

        [Fact]
        public void ScopeRules()
        {
            // Web maps to LongRefreshWeb when isLongRefresh is set, or RefreshWeb otherwise;
            // AccessToken maps to RefreshAgent, and Agent has no refresh scope.
            Assert.Equal(AuthScopeType.LongRefreshWeb, AuthScopeType.Web.GetRefreshScopeType(isLongRefresh: true));
            Assert.Equal(AuthScopeType.RefreshWeb, AuthScopeType.Web.GetRefreshScopeType());
            Assert.Equal(AuthScopeType.RefreshAgent, AuthScopeType.AccessToken.GetRefreshScopeType());
            Assert.Equal(AuthScopeType.None, AuthScopeType.Agent.GetRefreshScopeType());
            // For each of these scopes, the refresh scope counts as a refresh scope and maps back
            // to the scope it came from.
            foreach (var scope in new[] { AuthScopeType.Viewer, AuthScopeType.Web, AuthScopeType.AccessToken })
            {
                Assert.True(scope.GetRefreshScopeType().IsRefreshScope());
                Assert.Equal(scope, scope.GetRefreshScopeType().GetAccessTokenScopeTypeByRefreshScope());
            }
            // Both Web refresh scopes lead back to Web, while Internal, which is not a refresh
            // scope, gives None.
            Assert.Equal(AuthScopeType.Web, AuthScopeType.LongRefreshWeb.GetAccessTokenScopeTypeByRefreshScope());
            Assert.Equal(AuthScopeType.None, AuthScopeType.Internal.GetAccessTokenScopeTypeByRefreshScope());
            // Password login allows the Agent scope but not AccessToken.
            Assert.True(AuthScopeType.Agent.IsAllowedForLoginByUserPassword());
            Assert.False(AuthScopeType.AccessToken.IsAllowedForLoginByUserPassword());
            Assert.False(AuthScopeType.Web.IsRefreshScope());
        }
    }
}
