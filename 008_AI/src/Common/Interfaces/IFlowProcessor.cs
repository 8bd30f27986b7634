using System;
using System.Threading.Tasks;
using Messages.AI2;

namespace AI.Common.Interfaces
{
    /// <summary>
    /// Runs the scan flows against the server; the caller of BaseScanProcessor hands it in from
    /// CreateAsync. The int results are the exit codes of the scan agent.
    /// </summary>
    public interface IFlowProcessor
    {
        Task<int> RunByProjectName(string projectName, bool createProjectIfNotExist);

        Task<int> RunByScanResult(Guid projectId, Guid scanResultId);

        Task ValidateAutocheckSettingsAsync(ProjectSettingsFile settings, bool validateCommandLineParameters);

        /// <summary>
        /// Throws ProjectScanIsAlreadyRunningException while the project is being scanned.
        /// </summary>
        Task UpdateProjectSettings(ProjectSettingsFile settings);

        Task<int> UpdatePolicyAsync(string projectName, string policyFilePath);

        Task<int> GetScanInfoAsync(Guid projectId, Guid scanResultId);

        Task<int> RunListScans(string projectName);

        Task<int> RunCompareScans(string projectName, Guid scanResultId, Guid otherScanResultId);

        Task<int> RunExportProjectSettings(string projectName, string fileName);
    }
}
