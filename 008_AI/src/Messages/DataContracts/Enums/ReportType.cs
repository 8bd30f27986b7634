/*
 * The report kinds; None is zero, so it is an unset ReportType's value.
 */
namespace Messages.DataContracts.Enums
{
    public enum ReportType
    {
        None,
        ManualAnalysis
    }
}
