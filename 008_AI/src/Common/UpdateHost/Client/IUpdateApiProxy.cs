using AI.Enterprise.Contracts.Update;
using System;
using System.Threading.Tasks;

namespace AI.Common.UpdateHost.Client
{
    /// <summary>
    /// Interface to external object that allows to get latest agent distrib.
    /// </summary>
    public interface IUpdateApiProxy
    {
        /// <summary>
        /// Getting status from server.
        /// </summary>
        /// <returns>UpdateStatusType.</returns>
        Task<UpdateStatusType> GetServerUpdateStatusAsync();

        /// <summary>
        /// Downloading latest product distributions.
        /// </summary>
        /// <returns>Path to distribute.</returns>
        Task<string> DownloadLatestDistrAsync(string product, string pathToDownload, Action<int> progress);

        /// <summary>
        /// Return last version of product.
        /// </summary>
        /// <returns>Version string.</returns>
        Task<string> GetLatestVersionAsync(string product);

        /// <summary>
        /// Checks if the version of the product is the latest.
        /// </summary>
        /// <returns>True - ready to update.</returns>
        Task<bool> HasNewVersionAsync(string product, string version);
    }
}
