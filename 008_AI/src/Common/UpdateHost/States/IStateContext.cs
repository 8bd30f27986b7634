namespace AI.Common.UpdateHost.States
{
    /// <summary>
    /// Carries shared state between the self-update steps, so each step reads what an earlier step
    /// set and may set values for later steps.
    /// </summary>
    public interface IStateContext
    {
        string OutputFolder { get; set; }
        /// <summary>
        /// Set by the steps; holds the code the update run ends with.
        /// </summary>
        int ExitCode { get; set; }
        string Product { get; }

        /// <summary>
        /// Provides path to new distribute.
        /// </summary>
        string DistributePath { get; set; }

        /// <summary>
        /// Provides current application version.
        /// </summary>
        string CurrentVersion { get; set; }

        /// <summary>
        /// Indicates if newer version on server.
        /// </summary>
        bool HasNewVersion { get; set; }

        /// <summary>
        /// Provides newer version.
        /// </summary>
        string NewVersion { get; set; }

        /// <summary>
        /// Arguments command line.
        /// </summary>
        string[] Args { get; }
    }
}
