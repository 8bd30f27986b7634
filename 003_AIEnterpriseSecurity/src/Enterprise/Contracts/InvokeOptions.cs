namespace AI.Enterprise.Contracts
{
    /// <summary>
    /// How a client call is made; Default is the plain call.
    /// </summary>
    public enum InvokeOptions
    {
        Default
    }
}
