using Ralrarex.Common.Persistance;

namespace Ralrarex.Common.ViewModels
{
    /// <summary>
    /// Allows object to serialize its data with its properties.
    /// Use <see cref="IPersistentObjectViewModel"/> for a cleaner way to do so.
    /// </summary>
    public interface IHavePersistentData
    {
        /// <summary>
        /// Returns a snapshot of the object's state, ready to be saved.
        /// </summary>
        PersistentData GetPersistentData();
    }
}
