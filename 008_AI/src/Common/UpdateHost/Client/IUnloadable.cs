namespace AI.Common.UpdateHost.Client
{
    /// <summary>
    /// Interface which must be implemented by those types which need to be loaded and unloaded.
    /// </summary>
    public interface IUnloadable
    {
        /// <summary>
        /// Indicates whether is object is loaded.
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// Loading.
        /// </summary>
        void Load();

        /// <summary>
        /// Unloading.
        /// </summary>
        void Unload();
    }
}
