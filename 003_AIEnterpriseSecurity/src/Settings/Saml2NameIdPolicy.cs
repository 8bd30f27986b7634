/*
 * SAML2 NameID policy choices; Unspecified is 0, the default value.
 */
namespace AI.Enterprise.Security.Settings;

public enum Saml2NameIdPolicy
{
    Unspecified,
    Persistent,
    Transient,
    Email
}
