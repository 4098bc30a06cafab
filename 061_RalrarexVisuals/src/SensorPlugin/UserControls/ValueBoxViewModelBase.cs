/*
 * Base view model that edits one device parameter through an always-editing edit box. Derived
 * classes supply how the parameter is shown and written, and may set a validator or converter;
 * both live on the edit box. Confirming input in the box calls InputConfirmed. It writes and
 * re-reads the parameter on the thread pool between InputHandlingStarted and InputHandled, then
 * briefly disables the box.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public abstract class ValueBoxViewModelBase<T> : PropertyChangedBase, IValueBoxViewModel
    where T : IDeviceParameter
{
    protected readonly T Parameter;
    private EditBoxViewModel _editBoxVm = new();
    private bool _isEnabled = true;

    protected ValueBoxViewModelBase(T parameter)
    {
        Parameter = parameter;

        // Only parameters that report a unit put one on the edit box.
        if (Parameter is IHaveUnit haveUnit)
        {
            Unit = haveUnit.Unit;
        }

        EditBoxVm.EditingMode = EditBoxViewModel.EditingModes.Always;
        EditBoxVm.InputConfirmationCallback = InputConfirmationCallback;
        EditBoxVm.IsInputConfirmationHandled = true;
    }

    public EditBoxViewModel EditBoxVm
    {
        get => _editBoxVm;
        private set
        {
            // Unit is read through the edit box, so replacing the box changes it too.
            if (Set(ref _editBoxVm, value))
            {
                NotifyOfPropertyChange(nameof(Unit));
            }
        }
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => Set(ref _isEnabled, value);
    }

    
    public Unit Unit
    {
        get => EditBoxVm.Unit;
        set => EditBoxVm.Unit = value;
    }

    protected IInputValidator InputValidator
    {
        get => EditBoxVm.InputValidator;
        set => EditBoxVm.InputValidator = value;
    }

    protected IIntegerInputConverter InputConverter
    {
        get => EditBoxVm.InputConverter;
        set => EditBoxVm.InputConverter = value;
    }

    public event EventHandler InputHandlingStarted;
    public event EventHandler InputHandled;

    public abstract void UpdateDisplayedValue();
    protected abstract void WriteParameterValue();

    public virtual void Dispose()
    {
        EditBoxVm?.Dispose();
        EditBoxVm = null;
    }

    public Task InputConfirmed()
    {
        EditBoxVm.HighlightMode = EditBoxViewModel.HighlightModes.Text;

        // The finally block makes InputHandled fire even when writing or reading back throws.
        var work = Task.Run(() =>
            {
                InputHandlingStarted?.Invoke(this, EventArgs.Empty);
                try
                {
                    WriteParameterValue();
                    ValidateWrittenValue();
                }
                finally
                {
                    InputHandled?.Invoke(this, EventArgs.Empty);
                }
            });
        // The highlight is cleared and the read-only pause is started whether or not the work
        // failed. The pause runs on its own. The last step rethrows any failure from the work, so
        // the returned task faults with it.
        return work
            .ContinueWith(_ => EditBoxVm.HighlightMode = EditBoxViewModel.HighlightModes.None)
            .ContinueWith(_ => SetReadOnlyFor500Ms())
            .ContinueWith(_ => work.GetAwaiter().GetResult());
    }

    public void SetText(string text, bool highlightBorderOnChange = false)
    {
        EditBoxVm.SetText(text, highlightBorderOnChange);
    }

    public string GetText()
    {
        return EditBoxVm.DisplayedText;
    }

    protected async Task SetReadOnlyFor500Ms()
    {
        // A box that is already disabled is left alone, so the pause never re-enables it.
        if (!IsEnabled)
        {
            return;
        }

        IsEnabled = false;
        await Task.Delay(500);
        IsEnabled = true;
    }

    protected void ValidateDisplayedText()
    {
        EditBoxVm.ValidateInput(EditBoxVm.DisplayedText);
    }

    private void ValidateWrittenValue()
    {
        var parameter = Parameter;
        // The parameter refreshes itself when in error or unread, then the display is updated from
        // its value.
        parameter.UpdateIfErrorOrUnread();

        UpdateDisplayedValue();
    }

    private void InputConfirmationCallback(string input)
    {
        // The task is not awaited, so the callback returns as soon as the work starts.
        InputConfirmed();
    }
}
