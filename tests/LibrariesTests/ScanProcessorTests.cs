/*
 * Tests ExampleScanProcessor, mainly the path that reads a JSON settings file. Console output is
 * captured and the static CommandParameters are reset for each test. RunWith writes the JSON to a
 * temp file and calls RunWithSettingsFileAsync. The processor's Flow records each call as a
 * string, keeps the settings it was given in UpdatedSettings, and can be set to throw on update or
 * to return a chosen ExitCode. The exit codes checked are 0 for success, 5 for invalid or
 * unreadable settings and 31 when a scan is already running.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using AI.Common.Exceptions;
using AI.Common.Models;
using AI.Common.Utils;
using Examples;
using Messages.DataContracts.Enums;
using Xunit;

namespace LibrariesTests
{
    /// <summary>
    /// One class, so the static CommandParameters and the console are not shared with a parallel
    /// test.
    /// </summary>
    public class ScanProcessorTests : IDisposable
    {
        private readonly ExampleScanProcessor _processor = new ExampleScanProcessor();
        private readonly StringWriter _console = new StringWriter();
        private readonly TextWriter _originalConsole = Console.Out;
        private readonly string _settingsPath = Path.GetTempFileName();

        public ScanProcessorTests()
        {
            // Console.SetOut affects the whole process, so Dispose puts the original writer back.
            Console.SetOut(_console);
            // These statics keep their values between tests, so each test starts with the scan
            // enabled and no reports set.
            CommandParameters.ScanOff = false;
            CommandParameters.Reports = null;
            CommandParameters.ReportsFolder = null;
        }

        public void Dispose()
        {
            Console.SetOut(_originalConsole);
            File.Delete(_settingsPath);
        }

        private Task<int> RunWith(string json)
        {
            File.WriteAllText(_settingsPath, json);
            return _processor.RunWithSettingsFileAsync("target", null, _settingsPath, null, null, false);
        }

        [Fact]
        public async Task ValidFileRunsScanWithDefaults()
        {
            int code = await RunWith("{ \"ProjectName\": \"Shop\", \"ProgrammingLanguage\": \"PHP\", \"ScanAppType\": \"Web\", " +
                "\"PreprocessingTimeout\": 5, \"Site\": \"http://localhost\", \"Authentication\": {}, \"CustomHeaders\": [[\"A\", \"1\"]] }");

            var settings = _processor.Flow.UpdatedSettings;
            Assert.Equal(0, code);
            // The file's PreprocessingTimeout of 5 comes back as 300, and the level and analyses
            // not set in the file come back as Deep and on.
            Assert.Equal(300, settings.PreprocessingTimeout);
            Assert.Equal(BlackBoxScanLevel.Deep, settings.Level);
            Assert.True(settings.UsePmAnalysis && settings.UseTaintAnalysis);
            // With no AutocheckSite in the file, Site fills it; the next test shows that
            // AutocheckSite wins when both are present.
            Assert.Equal("http://localhost", settings.AutocheckSite);
            Assert.NotNull(settings.AutocheckAuthentication);
            Assert.Equal(new[] { "A", "1" }, settings.AutocheckCustomHeaders[0]);
            // The last recorded call is the scan run by project name, with False as its flag.
            Assert.Equal("RunByProjectName Shop False", _processor.Flow.Calls[^1]);
        }

        [Fact]
        public async Task ValuesInTheFileWinOverDefaults()
        {
            int code = await RunWith("{ \"ProjectName\": \"Shop\", \"ProgrammingLanguage\": \"PHP\", \"ScanAppType\": \"Web\", " +
                "\"Level\": \"None\", \"UsePmAnalysis\": false, \"AutocheckSite\": \"http://a\", \"Site\": \"http://b\" }");

            var settings = _processor.Flow.UpdatedSettings;
            Assert.Equal(0, code);
            Assert.Equal(BlackBoxScanLevel.None, settings.Level);
            Assert.False(settings.UsePmAnalysis || settings.UseTaintAnalysis);
            Assert.Equal("http://a", settings.AutocheckSite);
        }

        [Fact]
        public async Task BadFieldsAreAllReported()
        {
            // A value of the wrong type and an unknown field are both reported in one run, giving
            // exit code 5 before any flow call is made.
            int code = await RunWith("{ \"ProjectName\": \"Shop\", \"PreprocessingTimeout\": \"soon\", \"Colour\": \"red\" }");

            Assert.Equal(5, code);
            Assert.Contains("Errors occurred", _console.ToString());
            Assert.Contains("Field \"PreprocessingTimeout\"", _console.ToString());
            Assert.Contains("Field \"Colour\"", _console.ToString());
            Assert.Empty(_processor.Flow.Calls);
        }

        [Theory]
        [InlineData("Java", "Web", false)]
        [InlineData("Python", "DependenciesScanner", false)]
        [InlineData("CSHarp", "ApiScanner, VisualStudio", true)]
        [InlineData("TSQL", "DependenciesScanner", true)]
        [InlineData("PHP", "Web, PathMapping", false)]
        public async Task LanguageMustSuitScanTypes(string language, string types, bool valid)
        {
            int code = await RunWith($"{{ \"ProjectName\": \"P\", \"ProgrammingLanguage\": \"{language}\", \"ScanAppType\": \"{types}\" }}");

            Assert.Equal(valid ? 0 : 5, code);
            // Autocheck validation is recorded in every case, whether or not the language suits
            // the scan types.
            Assert.Contains("ValidateAutocheckSettingsAsync True", _processor.Flow.Calls);
        }

        [Fact]
        public async Task CustomYaraRulesAddPathMapping()
        {
            // PHP with Web alone is valid, so the 5 here matches PHP with "Web, PathMapping" in
            // the theory above.
            int code = await RunWith("{ \"ProjectName\": \"P\", \"ProgrammingLanguage\": \"PHP\", \"ScanAppType\": \"Web\", \"UseCustomYaraRules\": true }");

            Assert.Equal(5, code);
        }

        [Theory]
        [InlineData("", "Cannot be empty")]
        [InlineData(" Shop", "No leading or trailing spaces")]
        [InlineData("Shop ", "No leading or trailing spaces")]
        public async Task BadProjectNamesAreRefused(string name, string message)
        {
            int code = await RunWith($"{{ \"ProjectName\": \"{name}\", \"ProgrammingLanguage\": \"PHP\", \"ScanAppType\": \"Web\" }}");

            Assert.Equal(5, code);
            Assert.Contains(message, _console.ToString());
        }

        [Fact]
        public async Task RunningScanGives31AndScanOffOnlyUpdates()
        {
            const string json = "{ \"ProjectName\": \"P\", \"ProgrammingLanguage\": \"PHP\", \"ScanAppType\": \"Web\" }";
            // The flow throws on update, and the processor turns that into exit code 31.
            _processor.Flow.UpdateFailure = new ProjectScanIsAlreadyRunningException("already running");
            Assert.Equal(31, await RunWith(json));

            _processor.Flow.UpdateFailure = null;
            _processor.Flow.ExitCode = 9;
            // With ScanOff the settings are still updated, but no scan is started, and 0 is
            // returned despite the flow's ExitCode of 9.
            CommandParameters.ScanOff = true;
            Assert.Equal(0, await RunWith(json));
            Assert.DoesNotContain(_processor.Flow.Calls, c => c.StartsWith("RunByProjectName"));
        }

        [Fact]
        public async Task UnreadableFileGives5()
        {
            // JSON that cannot be parsed gives 5, the same as invalid fields.
            Assert.Equal(5, await RunWith("{ not json"));
        }

        [Fact]
        public async Task ReportTemplateRules()
        {
            // No reports and no template pass.
            Assert.True(await _processor.InitReportTemplateAsync());

            CommandParameters.Reports = "HTML,pdf";
            // Reports stays "HTML,pdf" for the rest of this test.
            Assert.False(await _processor.InitReportTemplateAsync());

            _processor.Template = new ReportTemplate { Type = ReportType.ManualAnalysis, OutputFileName = "report.docx" };
            Assert.False(await _processor.InitReportTemplateAsync());
            Assert.Contains("The PDF format is not available", _console.ToString());

            _processor.Template.OutputFileName = "report.html";
            // With HTML output the same ManualAnalysis template passes; ReportType.None passes
            // even with a .docx name.
            Assert.True(await _processor.InitReportTemplateAsync());
            _processor.Template = new ReportTemplate { Type = ReportType.None, OutputFileName = "report.docx" };
            Assert.True(await _processor.InitReportTemplateAsync());
        }

        [Fact]
        public async Task OtherCallsReturnWhatTheFlowProcessorReturns()
        {
            _processor.Flow.ExitCode = 7;
            var id = Guid.NewGuid();

            // Each method returns the flow's ExitCode unchanged.
            Assert.Equal(7, await _processor.RunAsync("t", null, "P", null, null, false, true));
            Assert.Equal(7, await _processor.RunByExistsScanResultAsync("t", null, id, id, null, null, false));
            Assert.Equal(7, await _processor.UpdatePolicyAsync("P", "policy.json"));
            Assert.Equal(7, await _processor.GetScanInfoAsync(id, id));
            Assert.Equal(7, await _processor.RunListScansAsync("P"));
            Assert.Equal(7, await _processor.RunCompareScansAsync("P", id, id));
            Assert.Equal(7, await _processor.RunExportProjectSettingsAsync("P", "out.json"));
            // RunAsync's last argument shows up as True in the recorded call.
            Assert.Equal($"RunByProjectName P True", _processor.Flow.Calls[0]);
            // Seven methods were called and seven calls were recorded, one for each.
            Assert.Equal(7, _processor.Flow.Calls.Count);
        }
    }
}
