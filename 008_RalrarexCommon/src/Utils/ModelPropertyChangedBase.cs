using System.ComponentModel;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Property change notification for model classes: raised on the calling thread, with no UI
    /// dispatching.
    /// </summary>
    public abstract class ModelPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
