/*
 * Declares the client side of authentication: logging in for a given scope, refreshing, logging
 * out, validating tokens, and looking up sessions, members and access token details. Every call
 * takes an optional cancellation token, and every call except RefreshAsync also takes
 * InvokeOptions, which defaults to InvokeOptions.Default.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Contracts;
using AI.Enterprise.Security.Model;
using AI.Enterprise.Security.Projections;

namespace AI.Enterprise.Security.ClientContracts
{
    public interface IAuthorizationClient
    {
        /// <summary>
        /// Credentials default to null, and the result is a bare token string, whereas
        /// LoginWithRefreshTokenAsync returns an AuthResultModel.
        /// </summary>
        Task<string> LoginAsync(AuthScopeType scopeType, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.Default, NetworkCredential credentials = null);

        Task<AuthResultModel> LoginWithRefreshTokenAsync(AuthScopeType scopeType,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default);

        Task<AuthResultModel> RefreshAsync(CancellationToken cancellationToken = default);

        Task LogoutAsync(string authToken, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.Default);

        Task<bool> ValidateTokenAsync(string token, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.Default);

        /// <summary>
        /// A session is looked up by its id together with the provider id and the scope type.
        /// </summary>
        Task<AuthSession> GetSessionAsync(Guid sessionId, Guid providerId, AuthScopeType scopeType, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.Default);

        Task<UserInfo> GetMemberAsync(string accessToken, Guid userId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default);

        Task<AccessTokenModel> GetAccessTokenInfoAsync(string accessToken, Guid tokenId, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.Default);
    }
}
