using System;

namespace AI.Common.Exceptions
{
    /// <summary>
    /// The project's settings cannot change while a scan of it runs.
    /// </summary>
    public class ProjectScanIsAlreadyRunningException : Exception
    {
        public ProjectScanIsAlreadyRunningException(string message) : base(message) { }
    }
}
