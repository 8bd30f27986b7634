/*
 * Credentials used by the sender settings, serialized by MessagePack as a map keyed by the string
 * names below.
 */
using MessagePack;

namespace AI.Mailing.Contracts
{
    [MessagePackObject]
    public class MailAuthentication
    {
        [Key("isAuthRequired")]
        public bool IsAuthRequired { get; set; }
        [Key("username")]
        public string Username { get; set; }
        [Key("password")]
        public string Password { get; set; }
    }
}
