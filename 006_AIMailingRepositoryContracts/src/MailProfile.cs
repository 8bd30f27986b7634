using System;
using MessagePack;

namespace AI.Mailing.Repository.Contracts
{
    /// <summary>
    /// Serialized by MessagePack with string keys, so each Key name is part of the stored and
    /// transmitted format: renaming a key breaks reading data written earlier, while renaming a
    /// property is harmless. A null CredentialsId means the profile carries no stored credentials;
    /// Port and the flags are plain values and default to zero and false when absent.
    /// </summary>
    [MessagePackObject]
    public class MailProfile
    {
        /// <param name="Id">Id.</param>
        [Key("id")]
        public Guid Id { get; set; }

        /// <param name="CredentialsId">If this mail profile needs credential, then its id must be stored</param>
        [Key("credentialsId")]
        public Guid? CredentialsId { get; set; }

        /// <param name="CompressReport">if the report needs to be compressed</param>
        [Key("compressReport")]
        public bool CompressReport { get; set; }

        /// <param name="ProfileName">Profile Name.</param>
        [Key("profileName")]
        public string ProfileName { get; set; }

        /// <param name="Subject">The subject of the report</param>
        [Key("subject")]
        public string Subject { get; set; }

        /// <param name="SmtpServerAddress">Smtp Server Address.</param>
        [Key("smtpServerAddress")]
        public string SmtpServerAddress { get; set; }

        /// <param name="Port">Port.</param>
        [Key("port")]
        public int Port { get; set; }

        /// <param name="SenderEmail">Sender Email.</param>
        [Key("senderEmail")]
        public string SenderEmail { get; set; }

        /// <param name="EnableSsl">Enable Ssl.</param>
        [Key("enableSsl")]
        public bool EnableSsl { get; set; }

        /// <param name="ConsiderCertificateErrors">Consider server certificate errors.</param>
        [Key("considerCertificateErrors")]
        public bool ConsiderCertificateErrors { get; set; }
    }
}
