/*
 * A boolean result paired with an error message string, without MessagePack keys.
 */
namespace AI.Mailing.Contracts
{
    public class MailSendResult
    {
        public bool Result { get; set; }
        public string ErrorMessage { get; set; }
    }
}
