namespace Ralrarex.Common.Interfaces
{
    /// <summary>
    /// An entry of a tab bar, titled by its display name.
    /// </summary>
    public interface ITabItem : System.ComponentModel.INotifyPropertyChanged
    {
        string DisplayName { get; }
    }
}
