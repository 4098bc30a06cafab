using Ralrarex.Common.Persistance;

namespace Ralrarex.Common.ViewModels
{
    /// <summary>
    /// Allows object to read and write its properties to serialization.
    /// Use <see cref="IHavePersistentData"/> for a more manual way to do so.
    /// </summary>
    public interface IPersistentObjectViewModel : IHavePersistentData
    {
        /// <summary>
        /// Writes this object's properties into data, ready for saving.
        /// </summary>
        void FillPersistentData(PersistentData data);
        /// <summary>
        /// Restores properties from data. It is the counterpart of FillPersistentData, so both must
        /// handle the same keys.
        /// </summary>
        void ReadPersistentData(PersistentData data);
    }

}
