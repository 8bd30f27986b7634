/*
 * OpenID response modes, numbered from zero: Query, FormPost, Fragment.
 */
namespace AI.Enterprise.Security.Settings;

public enum OpenIdResponseMode
{
    Query,
    FormPost,
    Fragment
}
