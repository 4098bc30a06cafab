using Caliburn.Micro;
using Ralrarex.Common.Persistance;

namespace Ralrarex.Common.ViewModels
{
    /// <summary>
    /// A view model that saves its state: GetPersistentData creates its data object and fills it;
    /// ReadPersistentData restores from such data.
    /// </summary>
    public abstract class PersistentObjectViewModel : PropertyChangedBase, IPersistentObjectViewModel
    {
        public PersistentData GetPersistentData()
        {
            var data = CreatePersistentData();
            FillPersistentData(data);
            return data;
        }

        void IPersistentObjectViewModel.FillPersistentData(PersistentData data)
        {
            FillPersistentData(data);
        }

        void IPersistentObjectViewModel.ReadPersistentData(PersistentData data)
        {
            ReadPersistentData(data);
        }

        protected abstract PersistentData CreatePersistentData();

        protected abstract void FillPersistentData(PersistentData data);

        protected abstract void ReadPersistentData(PersistentData data);
    }
}
