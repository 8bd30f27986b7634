/*
 * Implements both settings interfaces in one MessagePack object, so a single serialized map
 * carries the server, security, credential and message fields together.
 */
using MessagePack;

namespace AI.Mailing.Contracts
{
    [MessagePackObject]
    public class MailSettings : IMailMessageSettings, IMailSenderSettings
    {
        /// <summary>
        /// Nested object, serialized as an inner map under this key.
        /// </summary>
        [Key("authentication")]
        public MailAuthentication Authentication { get; set; }
        [Key("smtpServerAddress")]
        public string SmtpServerAddress { get; set; }
        /// <summary>
        /// Nullable, so an unset port serializes as nil rather than zero.
        /// </summary>
        [Key("port")]
        public int? Port { get; set; }
        [Key("enableSsl")]
        public bool EnableSsl { get; set; }
        [Key("considerCertificateErrors")]
        public bool ConsiderCertificateErrors { get; set; }
        [Key("subject")]
        public string Subject { get; set; }
        [Key("senderEmail")]
        public string SenderEmail { get; set; }
        [Key("emailRecipients")]
        public string[] EmailRecipients { get; set; }
    }
}
