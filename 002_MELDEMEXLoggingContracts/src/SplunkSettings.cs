/*
 * Holds settings for a Splunk log target, packed by MessagePack with string keys; implementing the
 * shared target interface lets it travel in a list of targets.
 */
using System.Collections.Generic;
using MessagePack;

namespace MELDEMEX.Logging.Contracts
{
    [MessagePackObject]
    public class SplunkSettings : ITargetSettings
    {
        public SplunkSettings()
        {
            // Never null after construction; only unpacking replaces it, through the setter.
            ExtraFields = new Dictionary<string, string>();
        }

        /// <summary>
        /// Keys come from nameof, so renaming a property also renames its packed key.
        /// </summary>
        [Key(nameof(Host))]
        public string Host { get; set; }

        [Key(nameof(Port))]
        public int Port { get; set; }

        [Key(nameof(IsEnabled))]
        public bool IsEnabled { get; set; }

        [Key(nameof(IsStructured))]
        public bool IsStructured { get; set; }

        [Key(nameof(ExtraFields))]
        public IDictionary<string, string> ExtraFields { get; set; }
    }
}
