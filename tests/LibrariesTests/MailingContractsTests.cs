/*
 * Round-trips MailProfile and MailSettings through MessagePack. It reads the packed form as JSON
 * to check that the keys are camelCase strings and that null values are written out rather than
 * dropped. Each test then deserializes and compares the fields, including nested authentication
 * and the recipient array.
 */
using System;
using AI.Mailing.Contracts;
using AI.Mailing.Repository.Contracts;
using MessagePack;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LibrariesTests
{
    public class MailingContractsTests
    {
        [Fact]
        public void MailProfileRoundTripsWithStringKeys()
        {
            var profile = new MailProfile
            {
                Id = Guid.NewGuid(), CredentialsId = null, CompressReport = true, ProfileName = "main",
                Subject = "Report", SmtpServerAddress = "smtp.local", Port = 25, SenderEmail = "a@b.c",
                EnableSsl = true, ConsiderCertificateErrors = true
            };

            byte[] packed = MessagePackSerializer.Serialize(profile);
            // The packed form is a map with camelCase keys, so the fields are looked up by name
            // such as smtpServerAddress.
            var map = JObject.Parse(MessagePackSerializer.ConvertToJson(packed));
            var back = MessagePackSerializer.Deserialize<MailProfile>(packed);

            Assert.Equal("smtp.local", (string)map["smtpServerAddress"]);
            // A null CredentialsId is written as an explicit nil entry, not left out of the map.
            Assert.Equal(JTokenType.Null, map["credentialsId"].Type);
            Assert.True((bool)map["considerCertificateErrors"]);
            // The Guid and the nullable Guid both come back as written, the latter still null.
            Assert.Equal(profile.Id, back.Id);
            Assert.Null(back.CredentialsId);
            Assert.Equal("main", back.ProfileName);
            Assert.Equal(25, back.Port);
            Assert.True(back.CompressReport && back.EnableSsl && back.ConsiderCertificateErrors);
        }

        [Fact]
        public void MailSettingsRoundTripsWithAuthentication()
        {
            var settings = new MailSettings
            {
                SmtpServerAddress = "smtp.local", Port = null, EnableSsl = true, Subject = "Scan",
                SenderEmail = "from@b.c", EmailRecipients = new[] { "x@b.c", "y@b.c" },
                Authentication = new MailAuthentication { IsAuthRequired = true, Username = "u", Password = "p" }
            };

            byte[] packed = MessagePackSerializer.Serialize(settings);
            var map = JObject.Parse(MessagePackSerializer.ConvertToJson(packed));
            var back = MessagePackSerializer.Deserialize<MailSettings>(packed);

            Assert.Equal("u", (string)map["authentication"]["username"]);
            // A null Port is packed as nil and comes back null after the round trip.
            Assert.Equal(JTokenType.Null, map["port"].Type);
            // Both recipients are packed as a two-element array.
            Assert.Equal(2, ((JArray)map["emailRecipients"]).Count);
            Assert.Null(back.Port);
            Assert.Equal(new[] { "x@b.c", "y@b.c" }, back.EmailRecipients);
            Assert.True(back.Authentication.IsAuthRequired);
            Assert.Equal("p", back.Authentication.Password);
            // MailSettings can be used through IMailSenderSettings and gives the same values.
            IMailSenderSettings sender = back;
            Assert.Equal("smtp.local", sender.SmtpServerAddress);
        }
    }
}
