namespace Messages.DataContracts.Enums
{
    public enum AuthProviderScheme
    {
        Ldap,
        AD,
        OpenId,
        OpenIdConnect,
        Saml2
    }

    /// <summary>
    /// The user fields a provider attribute can fill.
    /// </summary>
    public enum UserMappingField
    {
        UserName,
        EmailAddress,
        Login
    }

    /// <summary>
    /// How a member got its role.
    /// </summary>
    public enum RoleAssignedBy
    {
    }
}
