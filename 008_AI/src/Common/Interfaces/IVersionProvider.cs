using Messages.DataContracts;
using System.Collections.Generic;

namespace AI.Common.Interfaces
{
    /// <summary>
    /// Reports versions of installed components so callers can compare them with what an update
    /// server offers; the installator and client are exposed apart from the per-component
    /// dictionary.
    /// </summary>
    public interface IVersionProvider
    {
        /// <summary>
        /// Returns the Installator component version.
        /// </summary>
        ComponentVersion InstallatorVersion { get; }

        /// <summary>
        /// Returns the Client component version.
        /// </summary>
        ComponentVersion ClientVersion { get; }

        /// <summary>
        /// Returns dictionary in which key is name of the component(Product_Plugin name), and the
        /// value is ComponentVersion instance.
        /// </summary>
        IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions();
    }
}
