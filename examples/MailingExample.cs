/*
 * Packs a mail profile and a set of mail settings with MessagePack and prints each one as JSON. It
 * then deserializes each and prints one field to show it survived the round trip.
 */
using System;
using AI.Mailing.Contracts;
using AI.Mailing.Repository.Contracts;
using MessagePack;

namespace Examples
{
    /// <summary>
    /// 006 and 007: a mail profile and mail settings packed and read back.
    /// </summary>
    public static class MailingExample
    {
        public static void Run()
        {
            // Id is a new Guid on every run, so the packed bytes differ from run to run.
            var profile = new MailProfile { Id = Guid.NewGuid(), ProfileName = "reports", SmtpServerAddress = "localhost", Port = 25 };
            byte[] packedProfile = MessagePackSerializer.Serialize(profile);
            Console.WriteLine(MessagePackSerializer.ConvertToJson(packedProfile));
            Console.WriteLine($"Read back: {MessagePackSerializer.Deserialize<MailProfile>(packedProfile).ProfileName}");

            var settings = new MailSettings
            {
                SmtpServerAddress = "localhost", SenderEmail = "scanner@localhost", EmailRecipients = new[] { "team@localhost" },
                Authentication = new MailAuthentication { IsAuthRequired = true, Username = "scanner" }
            };
            byte[] packedSettings = MessagePackSerializer.Serialize(settings);
            Console.WriteLine(MessagePackSerializer.ConvertToJson(packedSettings));
            // Reading Authentication.Username back shows that the nested MailAuthentication was
            // packed with the settings; a null Authentication after reading back would throw here.
            Console.WriteLine($"Read back: {MessagePackSerializer.Deserialize<MailSettings>(packedSettings).Authentication.Username}");
        }
    }
}
