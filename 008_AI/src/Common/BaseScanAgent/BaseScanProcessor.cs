/*
 * Turns command-line requests into calls on an IFlowProcessor, which each subclass builds through
 * CreateAsync, and passes back the processor's integer exit code. The settings-file route does
 * more work here: it reads the JSON, checks every property against ProjectSettingsFile, lets the
 * subclass deserialize it, fills defaults for keys the file leaves out, checks the language and
 * application-type flags and the project name, and then updates the project and optionally scans
 * it. InitReportTemplateAsync checks the chosen report template against CommandParameters and
 * keeps it in SelectedReportTemplate for subclasses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AI.Common.Exceptions;
using AI.Common.Interfaces;
using AI.Common.Models;
using AI.Common.Utils;
using Messages.AI2;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Validation;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace AI.Common.BaseScanAgent
{
    using AI.Localization;

    /// <summary>
    /// Subclasses supply processor creation, logging, report-template lookup and settings
    /// deserialization; the shared flow and validation live here.
    /// </summary>
    public abstract class BaseScanProcessor
    {
        protected readonly ILocalization _localization;
        /// <summary>
        /// Stays null until InitReportTemplateAsync accepts a template, and that happens only when
        /// a reports folder or reports value was given.
        /// </summary>
        protected ReportTemplate SelectedReportTemplate = null;

        public abstract Task<IFlowProcessor> CreateAsync();
        public abstract Task<IFlowProcessor> CreateAsync(string scanTarget, string policyPath, string reportsFolder = null, string reports = null, bool saveReportsOnServer = false);

        public abstract void LogError(Exception ex);

        public abstract void ScanProgressLogAction(string message, LogLevel messageLogLevel);

        protected abstract Task<ReportTemplate> GetSelectedReportTemplateAsync();

        /// <summary>
        /// Receives both the raw text and the parsed object, and GetSettingsWithDefaultsAsync then
        /// patches the result using the same parsed object.
        /// </summary>
        protected abstract Task<ProjectSettingsFile> GetSettingsWithStartupParametersAsync(string json, JObject jSettings);

        protected BaseScanProcessor(ILocalization localization)
        {
            _localization = localization;
        }

        public async Task<int> RunAsync(string scanTarget, string policyPath, string projectName, string reportsFolder, string reports, bool saveReportsOnServer, bool createProjectIfNotExist)
        {
             // Task.Run has an overload for a delegate that returns a task, so it unwraps it and
             // the await yields the processor. Creation then runs on a thread-pool thread.
             IFlowProcessor processor = await Task.Run(() => CreateAsync(scanTarget, policyPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);
           
            return  await processor.RunByProjectName(projectName, createProjectIfNotExist).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns false after printing a message when the template or format is rejected. It
        /// returns true without touching SelectedReportTemplate when neither option is set.
        /// </summary>
        public async Task<bool> InitReportTemplateAsync()
        {
            if (!string.IsNullOrWhiteSpace(CommandParameters.ReportsFolder) || !string.IsNullOrWhiteSpace(CommandParameters.Reports))
            {
                ReportTemplate selectedTemplate = await GetSelectedReportTemplateAsync();
                if (selectedTemplate == null)
                {
                    Console.WriteLine("Invalid --report-type value. The report template is not found");
                    return false;
                }

                // A null Reports value is treated as empty so the Contains check below cannot
                // throw.
                var reports = CommandParameters.Reports ?? String.Empty;
                // A manual-analysis template allows PDF only when its output file name contains
                // "HTML", case-insensitively. For example, Reports "pdf" with OutputFileName
                // "out.json" is rejected.
                if (selectedTemplate.Type == ReportType.ManualAnalysis)
                {
                    if (reports.Contains(ReportFormatType.PDF.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!selectedTemplate.OutputFileName.Contains(ReportFormatType.HTML.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            Console.WriteLine($"Invalid --reports value. The PDF format is not available");
                            return false;
                        }
                    }
                }
                
                SelectedReportTemplate = selectedTemplate;
            }

            return true;
        }

        public async Task<int> RunByExistsScanResultAsync(string scanTarget, string policyPath, Guid projectId, Guid scanResultId, string reportsFolder, string reports, bool saveReportsOnServer)
        {
            IFlowProcessor processor = await Task.Run(() => CreateAsync(scanTarget, policyPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);
            
            return  await processor.RunByScanResult(projectId, scanResultId).ConfigureAwait(false);
        }

        public async Task<int> RunWithSettingsFileAsync(string scanTarget, string policyPath, string projectSettingsPath, string reportsFolder, string reports, bool saveReportsOnServer)
        {
            // 1000 means no error so far. Failures set 5, a scan already in progress returns 31,
            // ScanOff gives 0, and otherwise the processor's own code is returned.
            int exitCode = 1000;

            IFlowProcessor processor = await Task.Run(() => CreateAsync(scanTarget, policyPath, reportsFolder, reports, saveReportsOnServer)).ConfigureAwait(false);

            ProjectSettingsFile settings = null;
            // Any failure while reading or parsing becomes exit code 5. That covers a missing
            // file, malformed JSON and the AggregateException from ValidateJson.
            try
            {
                settings = await GetSettingsWithDefaultsAsync(projectSettingsPath).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ScanProgressLogAction(ex.Message, LogLevel.Error);
                ScanProgressLogAction("An unexpected error occurred while parsing the settings file", LogLevel.Error);
                exitCode = 5;
            }

            if (exitCode == 1000)
            {
                // Because of short-circuiting, the project name is checked only when the language
                // and type flags pass.
                if (!ValidateSettings(settings) || !ValidateProjectName(settings.ProjectName))
                {
                    exitCode = 5;
                }
                // Runs whenever parsing succeeded, even if the checks above have just set code 5.
                await processor.ValidateAutocheckSettingsAsync(settings, validateCommandLineParameters: true).ConfigureAwait(false);
            }

            if (exitCode == 1000)
            {
                try
                {
                    await processor.UpdateProjectSettings(settings).ConfigureAwait(false);
                }
                catch (ProjectScanIsAlreadyRunningException ex)
                {
                    ScanProgressLogAction(ex.Message, LogLevel.Error);
                    return 31;
                }

                // With scanning turned off, the settings update alone counts as success.
                if (CommandParameters.ScanOff)
                {
                    exitCode = 0;
                }
                else
                {
                    Console.WriteLine($"Scanning the \"{settings.ProjectName}\" project");
                    // Passes false for project creation, since UpdateProjectSettings has already
                    // run for this name.
                    exitCode = await processor.RunByProjectName(settings.ProjectName, false).ConfigureAwait(false);
                }
            }

            return exitCode;
        }

        public async Task<int> UpdatePolicyAsync(string projectName, string policyFilePath)
        {
            // These single-purpose commands use the parameterless CreateAsync because they need no
            // scan target, policy or report options.
            IFlowProcessor processor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            
            return  await processor.UpdatePolicyAsync(projectName, policyFilePath);
        }

        public async Task<int> GetScanInfoAsync(Guid projectID, Guid scanResultID)
        {
            IFlowProcessor processor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            
            return  await processor.GetScanInfoAsync(projectID, scanResultID);
        }

        public async Task<int> RunListScansAsync(string projectName)
        {
            IFlowProcessor processor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            
            return await processor.RunListScans(projectName).ConfigureAwait(false);
        }

        public async Task<int> RunCompareScansAsync(string projectName, Guid scanResultId, Guid otherScanResultId)
        {
            IFlowProcessor processor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await processor.RunCompareScans(projectName, scanResultId, otherScanResultId).ConfigureAwait(false);
        }

        public async Task<int> RunExportProjectSettingsAsync(string projectName, string fileName)
        {
            IFlowProcessor processor = await Task.Run(() => CreateAsync()).ConfigureAwait(false);
            return await processor.RunExportProjectSettings(projectName, fileName).ConfigureAwait(false);
        }

        /// <summary>
        /// Each default below applies only when the key is absent from the raw JSON. That lets the
        /// code tell a missing key apart from one set explicitly to its default value. ValidateJson
        /// must pass before the subclass deserializes anything.
        /// </summary>
        private async Task<ProjectSettingsFile> GetSettingsWithDefaultsAsync(string projectSettingsPath)
        {
            string jsonSettings = await File.ReadAllTextAsync(projectSettingsPath);
            var jSettings = JObject.Parse(jsonSettings);
            ValidateJson(jSettings);

            ProjectSettingsFile settings = await GetSettingsWithStartupParametersAsync(jsonSettings, jSettings).ConfigureAwait(false);

            if (jSettings.TryGetValue(nameof(ProjectSettingsFile.PreprocessingTimeout), out JToken jPreprocessingTimeout))
            {
                // This overrides whatever the subclass deserialized for this key. For example, 5
                // becomes 300.
                settings.PreprocessingTimeout = jPreprocessingTimeout.Value<int>() * 60; // convert minutes to seconds
            }
            if (!jSettings.TryGetValue(nameof(ProjectSettingsFile.Level), out _))
            {
                // Level falls back to Deep only when the file has no Level key at all.
                settings.Level = BlackBoxScanLevel.Deep;
            }
            bool isUsePmAnalysisExists = jSettings.TryGetValue(nameof(ProjectSettingsFile.UsePmAnalysis), out _);
            bool isUseTaintAnalysisExists = jSettings.TryGetValue(nameof(ProjectSettingsFile.UseTaintAnalysis), out _);
            // Both analysis flags are switched on only when the file names neither one and the Web
            // flag is set. If either key is present, both keep their deserialized values.
            if (!isUsePmAnalysisExists && !isUseTaintAnalysisExists && settings.ScanAppType.HasFlag(ScanAppType.Web))
            {
                settings.UsePmAnalysis = true;
                settings.UseTaintAnalysis = true;
            }
            if (!jSettings.TryGetValue(nameof(ProjectSettingsFile.IsDownloadDependencies), out _))
            {
                settings.IsDownloadDependencies = false;
            }
            // The older unprefixed keys Site, Authentication and CustomHeaders are read only when
            // the matching Autocheck-prefixed key is absent, so the prefixed key wins when both
            // appear.
            if (!jSettings.ContainsKey(nameof(ProjectSettingsFile.AutocheckSite))
                && jSettings.TryGetValue("Site", out JToken jSite))
            {
                settings.AutocheckSite = jSite?.ToString();
            }
            if (!jSettings.ContainsKey(nameof(ProjectSettingsFile.AutocheckAuthentication))
                && jSettings.TryGetValue("Authentication", out JToken jAutocheckAuthentication))
            {
                settings.AutocheckAuthentication = jAutocheckAuthentication?.ToObject<BlackBoxAuthentication>();
            }
            if (!jSettings.ContainsKey(nameof(ProjectSettingsFile.AutocheckCustomHeaders))
                && jSettings.TryGetValue("CustomHeaders", out JToken jCustomHeaders))
            {
                settings.AutocheckCustomHeaders = jCustomHeaders?.ToObject<List<string[]>>();
            }

            // Custom YARA rules add the PathMapping flag to the application type, and
            // ValidateSettings later counts that flag in its mask.
            if (settings.UseCustomYaraRules)
            {
                settings.ScanAppType |= ScanAppType.PathMapping;
            }
            return settings;
        }

        /// <summary>
        /// Collects a conversion error for every bad field instead of stopping at the first, prints
        /// them all, then throws. A JSON key matching no property makes the dictionary indexer
        /// throw KeyNotFoundException, which is recorded as an error for that key.
        /// </summary>
        private static void ValidateJson(JObject json)
        {
            var errors = new Dictionary<string, Exception>();
            var propMatchList = typeof(ProjectSettingsFile).GetProperties()
                .ToDictionary(x => x.Name);

            // The loop iterates over an array snapshot because it adds entries to the dictionary,
            // and changing a dictionary while enumerating it throws InvalidOperationException.
            foreach (var propInfo in propMatchList.Values.ToArray())
            {
                // Adding the JsonProperty names next to the C# names lets either spelling be
                // found. A name that is already present is overwritten.
                foreach (JsonPropertyAttribute jsonName in propInfo.GetCustomAttributes(typeof(JsonPropertyAttribute), false))
                    propMatchList[jsonName.PropertyName] = propInfo;
            }

            foreach (JProperty property in json.Properties())
            {
                try
                {
                    var prop = propMatchList[property.Name];
                    var converters = prop.GetCustomAttributes(typeof(JsonConverterAttribute), false)
                        .Select(c =>
                        {
                            JsonConverterAttribute attribute = (JsonConverterAttribute)c;
                            // Builds each converter from its attribute's type and parameters, so
                            // the test conversion treats the value the way the property's declared
                            // converter does.
                            return (JsonConverter)Activator.CreateInstance(attribute.ConverterType, attribute.ConverterParameters);
                        }).ToList();

                    // The converted value is thrown away, because the call exists only to surface
                    // a conversion exception for this field.
                    property.Value.ToObject(prop.PropertyType, JsonSerializer.Create(new JsonSerializerSettings { Converters = converters }));
                }
                catch (Exception ex)
                {
                    errors[property.Name] = ex;
                }
            }

            if (errors.Any())
            {
                string pluralSuffix = errors.Count > 1 ? "s" : "";
                Console.WriteLine("Error" + pluralSuffix + " occurred when parsing the settings file:");
                    
                foreach(var error in errors)
                {
                    Console.WriteLine($"     Field \"{error.Key}\": {error.Value.Message}");
                }

                
                // RunWithSettingsFileAsync catches this and logs its Message after the per-field
                // lines printed here.
                throw new AggregateException("Parsing error", errors.Values);
            }
        }

        private static bool ValidateSettings(ProjectSettingsFile settings)
        {
            // Requires every bit of the language's mask to be set. For example, C# needs both
            // ApiScanner and VisualStudio, not just one.
            bool MainLangCorrectlyMapped(ProgrammingLanguage lang, ScanAppType type)
            {
                const ScanAppType dotNetMask = ScanAppType.ApiScanner | ScanAppType.VisualStudio;
                const ScanAppType webAppMask = ScanAppType.CheckmarxWebAgent;
                switch (lang)
                {
                    case ProgrammingLanguage.CSHarp:
                    case ProgrammingLanguage.VBNET:
                    case ProgrammingLanguage.Asp:
                        return (type & dotNetMask) == dotNetMask;
                    case ProgrammingLanguage.Java:
                        return (type & webAppMask) == webAppMask;
                    case ProgrammingLanguage.PHP:
                        return (type & ScanAppType.Web) == ScanAppType.Web;
                    case ProgrammingLanguage.Python:
                    case ProgrammingLanguage.Ruby:
                    case ProgrammingLanguage.All:
                    case ProgrammingLanguage.CApp:
                    case ProgrammingLanguage.CPP:
                    case ProgrammingLanguage.TSQL:
                    case ProgrammingLanguage.NodeJs:
                    case ProgrammingLanguage.BASH:
                    case ProgrammingLanguage.GoLang:
                    case ProgrammingLanguage.Plpgsql:
                    case ProgrammingLanguage.Dart:
                        // Each of these languages needs only the DependenciesScanner flag, and a
                        // language not listed here is always rejected.
                        return (type & ScanAppType.DependenciesScanner) == ScanAppType.DependenciesScanner;
                    default:
                        return false;
                }
            }

            ProgrammingLanguage mainLang = settings.ProgrammingLanguage;

            // SQL languages come in through IsSqlLanguage rather than being listed one by one.
            var mainLangHasType = mainLang == ProgrammingLanguage.CSHarp ||
                                  mainLang == ProgrammingLanguage.VBNET ||
                                  mainLang == ProgrammingLanguage.Asp ||
                                  mainLang == ProgrammingLanguage.Java ||
                                  mainLang == ProgrammingLanguage.PHP ||
                                  mainLang == ProgrammingLanguage.All ||
                                  mainLang == ProgrammingLanguage.CApp ||
                                  mainLang == ProgrammingLanguage.CPP ||
                                  mainLang == ProgrammingLanguage.BASH ||
                                  mainLang == ProgrammingLanguage.GoLang ||
                                  mainLang.IsSqlLanguage();
            bool mainLangIsValid = true;

            // A language outside that list passes only if it is a .NET language, Java or PHP.
            if (!mainLangHasType &&
                !mainLang.IsDotNetLanguage() &&
                mainLang != ProgrammingLanguage.Java &&
                mainLang != ProgrammingLanguage.PHP)
            {
                mainLangIsValid = false;
            }

            if (mainLangIsValid)
            {
                // These flags are treated as mutually exclusive, and DependenciesScanner joins
                // them only for languages in the list above.
                ScanAppType mask = ScanAppType.CheckmarxWebAgent |
                                   ScanAppType.PathMapping |
                                   ScanAppType.Web;
                if (mainLangHasType)
                {
                    mask |= ScanAppType.DependenciesScanner;
                }
                ScanAppType maskedType = settings.ScanAppType & mask;

                // There are two ways to pass. One is that no masked flag is set but some other
                // flag is. The other is that exactly one masked flag is set and the language
                // mapping holds; x & (x - 1) clears the lowest bit, so it is zero only for a
                // single bit. For example, PHP with Web passes, while Web together with
                // PathMapping fails. The mapping is checked against the full ScanAppType, not the
                // masked value.
                mainLangIsValid = maskedType == ScanAppType.None && (settings.ScanAppType & ~maskedType) != ScanAppType.None ||
                                  maskedType != ScanAppType.None &&
                                  (maskedType & (maskedType - 1)) == ScanAppType.None &&
                                  MainLangCorrectlyMapped(mainLang, settings.ScanAppType);
            }

            return mainLangIsValid;
        }

        /// <summary>
        /// Prints a reason for the empty, bad-format and too-long results. Any other non-Correct
        /// result prints only the header line, and every non-Correct result returns false.
        /// </summary>
        private bool ValidateProjectName(string projectName)
        {
            var result = ProjectValidator.ValidateName(projectName);

            if (result != ProjectNameValidationResult.Correct)
            {
                Console.WriteLine($"Incorrect project name");
                switch (result)
                {
                    case ProjectNameValidationResult.ProjectNameEmpty:
                        Console.WriteLine($"Cannot be empty");
                        break;
                    case ProjectNameValidationResult.InvalidFormat:
                        Console.WriteLine("No leading or trailing spaces");
                        break;
                    case ProjectNameValidationResult.ProjectNameTooLong:
                        Console.WriteLine("Up to 255 characters");
                        break;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Strips a leading "*." wildcard, so "*.pdf" becomes "pdf". Any other value is returned
        /// unchanged.
        /// </summary>
        private static string PrepareFileFormat(string format)
        {
            if (format.StartsWith("*."))
            {
                return format.Remove(0, 2);
            }
            return format;
        }
    }
}
