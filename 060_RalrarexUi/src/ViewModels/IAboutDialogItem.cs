using Ralrarex.Common.Interfaces;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// A tab of the about dialog; the tabs are ordered by SortingIndex.
/// </summary>
public interface IAboutDialogItem : ITabItem
{
    int SortingIndex { get; }
}
