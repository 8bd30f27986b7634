using System.Collections.Generic;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;

namespace Messages.AI2
{
    /// <summary>
    /// Project settings as the scan agent reads them from a JSON file. PreprocessingTimeout is in
    /// seconds here, while the file gives minutes.
    /// </summary>
    public class ProjectSettingsFile
    {
        public string ProjectName { get; set; }

        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        public ScanAppType ScanAppType { get; set; }

        public int PreprocessingTimeout { get; set; }

        public BlackBoxScanLevel Level { get; set; }

        public bool UsePmAnalysis { get; set; }

        public bool UseTaintAnalysis { get; set; }

        public bool IsDownloadDependencies { get; set; }

        public bool UseCustomYaraRules { get; set; }

        public string AutocheckSite { get; set; }

        public BlackBoxAuthentication AutocheckAuthentication { get; set; }

        public List<string[]> AutocheckCustomHeaders { get; set; }

        /// <summary>
        /// The short keys of the file: BaseScanProcessor copies them into the Autocheck-prefixed
        /// properties when those keys are missing.
        /// </summary>
        [JsonIgnore]
        public string Site { get; set; }

        [JsonIgnore]
        public BlackBoxAuthentication Authentication { get; set; }

        [JsonIgnore]
        public List<string[]> CustomHeaders { get; set; }
    }
}
