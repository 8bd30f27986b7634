/*
 * Drives BaseScanProcessor's settings-file run with a processor whose flow processor only records
 * calls and returns a fixed exit code. ExampleScanProcessor hands out the same
 * ExampleFlowProcessor from both CreateAsync overloads. It parses the settings JSON straight into
 * ProjectSettingsFile and writes errors and progress to the console. ExampleFlowProcessor keeps
 * the call log and the last settings it was asked to store. It also has two values a caller can
 * set: ExitCode for every call and UpdateFailure for UpdateProjectSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AI.Common.BaseScanAgent;
using AI.Common.Interfaces;
using AI.Common.Models;
using AI.Localization;
using Messages.AI2;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Examples
{
    /// <summary>
    /// 008: the caller's part of the scan agent, a subclass of BaseScanProcessor and a flow
    /// processor that records what it is handed instead of talking to a server.
    /// </summary>
    public static class ScanAgentExample
    {
        public static async Task<int> Run(string settingsPath)
        {
            var processor = new ExampleScanProcessor();
            // With no path given, the settings come from project-settings.json in the program's
            // base directory.
            int exitCode = await processor.RunWithSettingsFileAsync("scan-target", null,
                settingsPath ?? Path.Combine(AppContext.BaseDirectory, "project-settings.json"), null, null, false);
            Console.WriteLine($"Exit code: {exitCode}");
            return exitCode;
        }
    }

    public class ExampleScanProcessor : BaseScanProcessor
    {
        public ExampleScanProcessor() : base(EmptyLocalization.Instance) { }

        public ExampleFlowProcessor Flow { get; } = new ExampleFlowProcessor();

        public ReportTemplate Template { get; set; }

        public override Task<IFlowProcessor> CreateAsync() => Task.FromResult<IFlowProcessor>(Flow);

        /// <summary>
        /// Both overloads return the same Flow instance, so calls made through either end up in one
        /// Calls list; the scan target, policy and report options are not used.
        /// </summary>
        public override Task<IFlowProcessor> CreateAsync(string scanTarget, string policyPath, string reportsFolder = null,
            string reports = null, bool saveReportsOnServer = false) => CreateAsync();

        public override void LogError(Exception ex) => Console.WriteLine(ex);

        public override void ScanProgressLogAction(string message, LogLevel messageLogLevel) =>
            Console.WriteLine($"[{messageLogLevel}] {message}");

        /// <summary>
        /// Template stays null unless a caller sets it, and that null is returned as is.
        /// </summary>
        protected override Task<ReportTemplate> GetSelectedReportTemplateAsync() => Task.FromResult(Template);

        /// <summary>
        /// Ignores the already parsed jSettings and deserializes the raw text again, so no startup
        /// parameters are merged into the settings.
        /// </summary>
        protected override Task<ProjectSettingsFile> GetSettingsWithStartupParametersAsync(string json, JObject jSettings) =>
            Task.FromResult(JsonConvert.DeserializeObject<ProjectSettingsFile>(json));
    }

    public class ExampleFlowProcessor : IFlowProcessor
    {
        /// <summary>
        /// Entries follow the order in which the base processor made its calls.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();
        public ProjectSettingsFile UpdatedSettings { get; private set; }
        public Exception UpdateFailure { get; set; }
        public int ExitCode { get; set; }

        /// <summary>
        /// Adds the call to the list, echoes it to the console and answers with the current
        /// ExitCode, which is 0 unless set.
        /// </summary>
        private Task<int> Record(string call)
        {
            Calls.Add(call);
            Console.WriteLine($"Flow processor: {call}");
            return Task.FromResult(ExitCode);
        }

        public Task<int> RunByProjectName(string projectName, bool createProjectIfNotExist) =>
            Record($"RunByProjectName {projectName} {createProjectIfNotExist}");

        public Task<int> RunByScanResult(Guid projectId, Guid scanResultId) => Record($"RunByScanResult {projectId} {scanResultId}");

        /// <summary>
        /// Goes through Record, so the call is logged, but the returned exit code is dropped
        /// because the interface asks for a plain Task.
        /// </summary>
        public Task ValidateAutocheckSettingsAsync(ProjectSettingsFile settings, bool validateCommandLineParameters) =>
            Record($"ValidateAutocheckSettingsAsync {validateCommandLineParameters}");

        public Task UpdateProjectSettings(ProjectSettingsFile settings)
        {
            // The call is recorded and the settings kept even when UpdateFailure is set, so a
            // caller can see what was sent. The failure then comes back as a faulted task rather
            // than a thrown exception.
            Record($"UpdateProjectSettings {JsonConvert.SerializeObject(settings)}");
            UpdatedSettings = settings;
            return UpdateFailure == null ? Task.CompletedTask : Task.FromException(UpdateFailure);
        }

        public Task<int> UpdatePolicyAsync(string projectName, string policyFilePath) => Record($"UpdatePolicyAsync {projectName} {policyFilePath}");

        public Task<int> GetScanInfoAsync(Guid projectId, Guid scanResultId) => Record($"GetScanInfoAsync {projectId} {scanResultId}");

        public Task<int> RunListScans(string projectName) => Record($"RunListScans {projectName}");

        public Task<int> RunCompareScans(string projectName, Guid scanResultId, Guid otherScanResultId) =>
            Record($"RunCompareScans {projectName} {scanResultId} {otherScanResultId}");

        public Task<int> RunExportProjectSettings(string projectName, string fileName) => Record($"RunExportProjectSettings {projectName} {fileName}");
    }
}
