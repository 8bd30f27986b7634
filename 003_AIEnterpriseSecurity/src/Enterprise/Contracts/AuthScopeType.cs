namespace AI.Enterprise.Contracts
{
    /// <summary>
    /// What a token is for: a sign-in scope, its refresh scope, or an internal or access token.
    /// None marks a token whose scope could not be read.
    /// </summary>
    public enum AuthScopeType
    {
        None,
        Web,
        Viewer,
        Agent,
        RefreshWeb,
        LongRefreshWeb,
        RefreshViewer,
        RefreshAgent,
        AccessToken,
        AccessTokenScopes,
        Internal,
        EnterpriseUI
    }
}
