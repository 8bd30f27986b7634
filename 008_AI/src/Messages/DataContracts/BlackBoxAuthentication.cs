namespace Messages.DataContracts
{
    /// <summary>
    /// How the black-box scan signs in to the site; the flow processor reads it.
    /// </summary>
    public class BlackBoxAuthentication
    {
    }
}
