namespace AI.Enterprise.Security.Contracts
{
    /// <summary>
    /// A token set held by a sign-in session, issued by this server or by an external provider.
    /// </summary>
    public interface IAuthToken
    {
    }
}
