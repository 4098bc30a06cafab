using System.ComponentModel;

namespace Ralrarex.Common.Interfaces
{
    /// <summary>
    /// Visibility that can change while shown; a change is announced through PropertyChanged.
    /// </summary>
    public interface IHaveDynamicVisibility : IHaveVisibility, INotifyPropertyChanged
    {
    }
}
