/*
 * Two settings contracts: one describes a message's sender, recipients and subject; the other
 * describes how to reach and authenticate against an SMTP server.
 */
namespace AI.Mailing.Contracts
{
    public interface IMailMessageSettings
    {
        string SenderEmail { get; set; }
        string[] EmailRecipients { get; set; }
        string Subject { get; set; }
    }

    public interface IMailSenderSettings
    {
        string SmtpServerAddress { get; set; }
        int? Port { get; set; }
        bool EnableSsl { get; set; }
        bool ConsiderCertificateErrors { get; set; }
        MailAuthentication Authentication { get; set; }
    }
}
