namespace AI.Enterprise.Contracts.Update
{
    /// <summary>
    /// The update server's status, as IUpdateApiProxy reports it.
    /// </summary>
    public enum UpdateStatusType
    {
    }
}
