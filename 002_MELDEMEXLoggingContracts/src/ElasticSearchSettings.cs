using System.Collections.Generic;
using MessagePack;

namespace MELDEMEX.Logging.Contracts
{
    /// <summary>
    /// String keys taken from property names mean renaming a property changes its wire key, so data
    /// packed before the rename no longer maps back to it.
    /// </summary>
    [MessagePackObject]
    public class ElasticSearchSettings : ITargetSettings
    {
        public ElasticSearchSettings()
        {
            // Created here so callers can add fields without a null check; unpacking sets the
            // dictionary.
            ExtraFields = new Dictionary<string, string>();
        }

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
