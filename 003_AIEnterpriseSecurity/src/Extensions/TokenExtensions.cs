/*
 * Decides whether a token's initiator is an access token or a user, based on the scope the token
 * reader finds in it.
 */
using System;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Jwt;

namespace AI.Enterprise.Security.Extensions
{
    public static class TokenExtensions
    {
        /// <summary>
        /// This is not an extension method. A null reader, or a null, empty or whitespace token,
        /// throws ArgumentNullException, and every scope other than AccessToken and RefreshAgent,
        /// None included, counts as a user.
        /// </summary>
        public static InitiatorType GetnInitiatorType(ITokenReader tokenReader, string token)
        {
            if (tokenReader == null)
            {
                throw new ArgumentNullException(nameof(tokenReader));
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentNullException(nameof(token));
            }

            var scope = tokenReader.GetAuthScopeType(token);
            switch (scope)
            {
                case AuthScopeType.AccessToken:
                case AuthScopeType.RefreshAgent:
                    return InitiatorType.AccessToken;
                default:
                    return InitiatorType.User;
            }
        }

    }
}
