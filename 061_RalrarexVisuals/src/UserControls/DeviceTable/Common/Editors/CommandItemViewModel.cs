using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Value cell of a button row: the command's title and the action that runs it; its state is
/// always the default value.
/// </summary>
public class CommandItemViewModel : PropertyChangedBase
{
    private readonly Action _executionAction;
    private readonly string _title;

    public CommandItemViewModel(string title, Action executionAction)
    {
        _title = title;
        _executionAction = executionAction;
    }

    public string CommandName => _title ?? string.Empty;

    public ItemState State => ItemState.DefaultValue;

    /// <summary>
    /// Without an action (no device) the button is disabled.
    /// </summary>
    public bool CanExecute => _executionAction != null;

    public void Execute()
    {
        _executionAction?.Invoke();
    }
}
