/*
 * A single report option, serialized by MessagePack under the string key shown.
 */
using MessagePack;

namespace AI.Mailing.Contracts
{
    [MessagePackObject]
    public class MailReportSettings
    {
        [Key("compressReport")]
        public bool CompressReport { get; set; }
    }
}
