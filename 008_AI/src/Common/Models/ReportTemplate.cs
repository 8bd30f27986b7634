/*
 * The report type to produce and the name of its output file.
 */
using Messages.DataContracts.Enums;

namespace AI.Common.Models
{
    public class ReportTemplate
    {
        public ReportType Type { get; set; }

        public string OutputFileName { get; set; }
    }
}
