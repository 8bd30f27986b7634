/*
 * Pairs mail settings with report settings; this wrapper has no MessagePack keys itself.
 */
namespace AI.Mailing.Contracts
{
    public class MailingSettings
    {
        public MailSettings Settings { get; set; }
        public MailReportSettings ReportSettings { get; set; }
    }
}
