/*
 * Classifies auth scope types and maps between access scopes and their refresh scopes.
 * GetRefreshScopeType and GetAccessTokenScopeTypeByRefreshScope work nearly as inverses: Web goes
 * to RefreshWeb or LongRefreshWeb, and both come back to Web, while AccessToken goes to
 * RefreshAgent and back. Any scope outside the mapping yields None.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Jwt;

namespace AI.Enterprise.Security.Extensions
{
    public static class AuthScopeExtensions
    {
        /// <summary>
        /// AccessToken and Internal are not in this set, so they never pass
        /// IsAllowedForLoginByUserPassword.
        /// </summary>
        private static IEnumerable<AuthScopeType> AllowedScopesForLoginByUserPassword =
            new[] { AuthScopeType.Web, AuthScopeType.Viewer, AuthScopeType.Agent };

        /// <summary>
        /// Exactly the four refresh scopes that GetRefreshScopeType can produce; IsRefreshScope
        /// checks them with a linear Contains.
        /// </summary>
        private static IEnumerable<AuthScopeType> RefreshScopes =
            new[] { AuthScopeType.RefreshWeb, AuthScopeType.LongRefreshWeb, AuthScopeType.RefreshViewer, AuthScopeType.RefreshAgent };

        public static bool IsAgent(this AuthScopeType scopeType)
        {
            return scopeType == AuthScopeType.Agent;
        }

        public static bool IsViewer(this AuthScopeType scopeType)
        {
            return scopeType == AuthScopeType.Viewer;
        }

        public static bool IsWeb(this AuthScopeType scopeType)
        {
            return scopeType == AuthScopeType.Web;
        }

        public static bool IsAccessToken(this AuthScopeType scopeType)
        {
            return scopeType == AuthScopeType.AccessToken;
        }

        public static bool IsInternal(this AuthScopeType scopeType)
        {
            return scopeType == AuthScopeType.Internal;
        }

        /// <summary>
        /// Reads the scope from the token through the given reader; a null reader throws
        /// NullReferenceException because it is called directly.
        /// </summary>
        public static bool IsInternal(this string token, ITokenReader tokenReader)
        {
            return tokenReader.GetAuthScopeType(token) == AuthScopeType.Internal;
        }

        /// <summary>
        /// isLongRefresh matters only for Web. For example, Viewer gives RefreshViewer whatever the
        /// flag, and Agent, Internal and None fall to the default and give None.
        /// </summary>
        public static AuthScopeType GetRefreshScopeType(this AuthScopeType scopeType, bool isLongRefresh = false)
        {
            switch (scopeType)
            {
                case AuthScopeType.Viewer:
                    return AuthScopeType.RefreshViewer;
                case AuthScopeType.Web:
                    return isLongRefresh ? AuthScopeType.LongRefreshWeb : AuthScopeType.RefreshWeb;
                case AuthScopeType.AccessToken:
                    return AuthScopeType.RefreshAgent;
                default:
                    return AuthScopeType.None;
            }
        }

        /// <summary>
        /// Both web refresh scopes map back to Web, so the choice between long and short refresh is
        /// lost on the way back.
        /// </summary>
        public static AuthScopeType GetAccessTokenScopeTypeByRefreshScope(this AuthScopeType refreshScopeType)
        {
            switch (refreshScopeType)
            {
                case AuthScopeType.RefreshViewer:
                    return AuthScopeType.Viewer;
                case AuthScopeType.RefreshWeb:
                case AuthScopeType.LongRefreshWeb:
                    return AuthScopeType.Web;
                case AuthScopeType.RefreshAgent:
                    return AuthScopeType.AccessToken;
                default:
                    return AuthScopeType.None;
            }
        }

        public static bool IsAllowedForLoginByUserPassword(this AuthScopeType scopeType)
        {
            return AllowedScopesForLoginByUserPassword.Contains(scopeType);
        }

        public static bool IsRefreshScope(this AuthScopeType scopeType)
        {
            return RefreshScopes.Contains(scopeType);
        }
    }
}
