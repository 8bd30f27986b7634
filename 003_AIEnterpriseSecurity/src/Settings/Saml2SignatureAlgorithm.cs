/*
 * SAML2 signing algorithms; RsaSha1 is 0, so it is the default.
 */
namespace AI.Enterprise.Security.Settings;

public enum Saml2SignatureAlgorithm
{
    RsaSha1,
    RsaSha256,
    RsaSha512,
    DsaSha1
}
