using System.Collections.Generic;
using MessagePack;

namespace MELDEMEX.Logging.Contracts
{
    [MessagePackObject]
    public class LogSettings
    {
        public LogSettings()
        {
            // Always starts empty, so callers add targets without a null check; unpacking sets the
            // list.
            Targets = new List<ITargetSettings>();
        }

        [Key(nameof(Level))]
        public LogLevel Level { get; set; }

        /// <summary>
        /// Holds the interface type, so packing must resolve which concrete settings class each
        /// entry is.
        /// </summary>
        [Key(nameof(Targets))]
        public ICollection<ITargetSettings> Targets { get; set; }
    }
}
