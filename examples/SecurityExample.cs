/*
 * Creates a Web token with name and email claims and reads its subject, scope, claims and dates
 * back with TokenReader. It then makes a refresh token from that token and refreshes it. Last, it
 * prints whether the old and the new access token each still validate.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Jwt;
using Microsoft.Extensions.Caching.Memory;

namespace Examples
{
    /// <summary>
    /// 003: issues a token, reads it back, refreshes it and shows that the old one is revoked.
    /// </summary>
    public static class SecurityExample
    {
        public static void Run()
        {
            // Lifetimes are keyed by scope name: tokens for the Web scope last 15 minutes and
            // those for RefreshWeb last 8 hours.
            var lifetimes = new Dictionary<string, TimeSpan>
            {
                ["Web"] = TimeSpan.FromMinutes(15),
                ["RefreshWeb"] = TimeSpan.FromHours(8),
            };
            var reader = new TokenReader();
            // The same TokenReader instance is given to the service and used below to read the
            // tokens; the memory cache is created here and held only by the service.
            var service = new TokenService(new JwtTokenBuilder("example-secret-key-of-at-least-32-bytes", "example-issuer", "example-audience", lifetimes),
                new MemoryCache(new MemoryCacheOptions()), reader);
            var subject = Guid.NewGuid();

            string token = service.Create(subject, AuthScopeType.Web, new Dictionary<string, string> { ["name"] = "Alice", ["email"] = "alice@localhost" });
            Console.WriteLine($"Token: {token}");
            Console.WriteLine($"Subject: {reader.GetSubject(token)}, scope: {reader.GetAuthScopeType(token)}, name: {reader.GetCreatorName(token)}, email: {reader.GetCreatorEmail(token)}");
            Console.WriteLine($"Issued {reader.GetIssueDate(token):u}, expires {reader.GetExpirationDate(token):u}");

            string refreshToken = service.CreateRefreshToken(subject, AuthScopeType.Web.GetRefreshScopeType(), token);
            // Refresh gets the same subject and scope as the original token, plus the refresh
            // token made from it; the new claims replace name and email with name and a renewed
            // flag.
            string renewed = service.Refresh(subject, AuthScopeType.Web, refreshToken, new Dictionary<string, string> { ["name"] = "Alice", ["renewed"] = "true" });
            // ValidateTokenSilent returns a result instead of throwing, so both outcomes can be
            // printed side by side.
            Console.WriteLine($"Refreshed: old token valid: {service.ValidateTokenSilent(token)}, new token valid: {service.ValidateTokenSilent(renewed)}");
        }
    }
}
