namespace Messages.DataContracts
{
    /// <summary>
    /// The installed version of one component, as IVersionProvider reports it.
    /// </summary>
    public class ComponentVersion
    {
    }
}
