using System.Collections.Generic;

namespace MELDEMEX.Logging.Contracts
{
    /// <summary>
    /// Only the switches and extra fields are shared; host and port are declared by each concrete
    /// class.
    /// </summary>
    public interface ITargetSettings
    {
        bool IsEnabled { get; set; }

        bool IsStructured { get; set; }

        IDictionary<string, string> ExtraFields { get; }
    }
}
