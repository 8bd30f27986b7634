/*
 * OpenID response type choices; Code is 0, and Token, the last, is 7.
 */
namespace AI.Enterprise.Security.Settings;

public enum OpenIdResponseType
{
    Code,
    CodeIdToken,
    CodeIdTokenToken,
    CodeToken,
    IdToken,
    IdTokenToken,
    None,
    Token
}
