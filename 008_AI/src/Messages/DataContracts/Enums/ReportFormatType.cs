/*
 * The file formats a report can be written in: PDF or HTML.
 */
namespace Messages.DataContracts.Enums
{
    public enum ReportFormatType
    {
        PDF,
        HTML
    }
}
