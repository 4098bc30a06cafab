using System;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The title bar of a full-window screen, with a close button when a close action is given.
/// </summary>
public class ScreenHeaderViewModel : PropertyChangedBase
{
    private readonly Action _closeAction;

    public ScreenHeaderViewModel(string title, Action closeAction = null)
    {
        Title = title;
        _closeAction = closeAction;
    }

    public string Title { get; }

    public bool CanClose => _closeAction != null;

    public void Close()
    {
        _closeAction?.Invoke();
    }
}
