/*
 * Turns a command definition into a table row whose editor is a button that writes a fixed value
 * to a sensor variable. The constructor checks the command value against the data item's allowed
 * single values. It builds an executor only when a device is present and the value type matches
 * the variable type. Running the command shows a scoped busy indicator and posts an info
 * notification. It then writes the value and posts an error notification if the variable ends in
 * an error state. Most remaining properties return fixed placeholder values for the table's
 * columns.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
    public class ButtonViewModel : LeafItemViewModelBase, IPinnable, Ralrarex.Common.Devices.IIdentity, Ralrarex.Common.Interfaces.IHaveDataItem
    {
        /// <summary>
        /// These two timings are passed to every busy indicator that a command shows.
        /// </summary>
        private const int BusyIndicatorDelayMs = 500;
        private const int BusyIndicatorMinDurationMs = 1000;
        private readonly CommandInfo _info;
        private readonly INotificationService _notificationService;
        private readonly ISensorVariable _variable;

        public ButtonViewModel(
            CommandInfo info,
            ISensorVariable variable,
            IPinningContext pinningContext,
            bool hasDevice,
            INotificationService notificationService,
            IBusyIndicatorService busyIndicatorService)
            : base(pinningContext)
        {
            _info = info;
            _variable = variable;
            _notificationService = notificationService;
            Name = _info.Name;

            // An unmatched value stops construction with an exception. The matched single value,
            // not info.SingleValue, is what the executor writes.
            if (!_info.DataItem.GetSingleValues().TryFindMatchForValue(info.SingleValue.Value, out var singleValue))
            {
                throw new ArgumentException("Invalid button definition");
            }

            // A null executor gives a button with no action when no device is attached.
            ValueEditor = new CommandItemViewModel(
                GetButtonTitle(),
                hasDevice ? CreateCommandExecutor(singleValue, variable, busyIndicatorService) : null);

            Description = _info.Description;
        }

        /// <summary>
        /// Each step is null-conditional, so a missing value yields an empty string.
        /// </summary>
        public string Value => _info?.SingleValue?.Value?.ToString() ?? string.Empty;

        public string ValueName => _info?.SingleValue?.Name ?? string.Empty;

        public bool IsValueNameExplicitlySet => _info?.SingleValue?.IsNameExplicitlySet ?? false;

        public object ValueEditor { get; set; }

        public bool Downloading => false;

        public string Access => string.Empty;

        public RangeInfo RangeInfo => new UnknownRangeInfo();

        public string Description { get; set; }

        public IEnumerable<string> Children => null;

        /// <summary>
        /// Joining the variable id and the command value keeps buttons on the same variable
        /// distinct. For example, variable "V1" with value 3 gives "V1_3".
        /// </summary>
        public override string UniqueId => $"{_variable.Id}_{_info.SingleValue.Value}";

        public override Caliburn.Micro.Screen InfoViewModel => new IoddVariableInfoPopupViewModel(this);
        public IDataItem Item => _info?.DataItem;

        private Action? CreateCommandExecutor(ISingleValue singleValue, ISensorVariable variable, IBusyIndicatorService busyIndicatorService)
        {
            // The value's runtime type must match the variable's generic type. For example, a bool
            // value paired with an ISensorVariable<ulong?> breaks out of its case and reaches the
            // null return.
            switch (singleValue.Value)
            {
                case bool boolValue:
                    if (variable is ISensorVariable<bool?> booleanSensorVariable)
                    {
                        return () =>
                        {
                            // When busyIndicatorService is null, the using statement gets null and
                            // disposes nothing. Otherwise the indicator stays until the write and
                            // the error check are done.
                            using (busyIndicatorService?.ShowBusyIndicatorScoped(BusyIndicatorDelayMs, BusyIndicatorMinDurationMs))
                            {
                                // The info notification is posted before the write, so it shows
                                // while the write is in progress.
                                NotifyCommandSent(variable.Item?.GetModifiesOtherVariables() == true);
                                booleanSensorVariable.Value = boolValue;
                                booleanSensorVariable.WriteToDevice();
                                // The state is read right after WriteToDevice returns, so a
                                // failure of this write is reported here.
                                CheckStateAndNotifyError(booleanSensorVariable);
                            }
                        };
                    }
                    break;

                case ulong uLongValue:
                    if (variable is ISensorVariable<ulong?> uIntegerSensorVariable)
                    {
                        return () =>
                        {
                            using (busyIndicatorService?.ShowBusyIndicatorScoped(BusyIndicatorDelayMs, BusyIndicatorMinDurationMs))
                            {
                                NotifyCommandSent(variable.Item?.GetModifiesOtherVariables() == true);
                                uIntegerSensorVariable.Value = uLongValue;
                                uIntegerSensorVariable.WriteToDevice();
                                CheckStateAndNotifyError(uIntegerSensorVariable);
                            }
                        };
                    }
                    break;

                case long longValue:
                    if (variable is ISensorVariable<long?> integerSensorVariable)
                    {
                        return () =>
                        {
                            using (busyIndicatorService?.ShowBusyIndicatorScoped(BusyIndicatorDelayMs, BusyIndicatorMinDurationMs))
                            {
                                NotifyCommandSent(variable.Item?.GetModifiesOtherVariables() == true);
                                integerSensorVariable.Value = longValue;
                                integerSensorVariable.WriteToDevice();
                                CheckStateAndNotifyError(integerSensorVariable);
                            }
                        };
                    }
                    break;
            }

            // This is reached for value types other than bool, ulong and long, and for type
            // mismatches, leaving the button without an action.
            return null;
        }

        private void CheckStateAndNotifyError(ISensorVariable sensorVariable)
        {
            // Only an IVariableErrorState raises a notification; any other state passes silently.
            if (sensorVariable.State is IVariableErrorState variableErrorState)
            {
                _notificationService.NotifyError(
                    "Error executing command",
                    variableErrorState.ErrorText,
                    new DisplayOptions(DisplayDuration.For30Seconds),
                    null);
            }
        }

        private void NotifyCommandSent(bool modifiesOtherVariables)
        {
            // For example, a title of "Reset" gives "Reset in progress.", while a null title gives
            // "Action in progress.".
            var title = (GetButtonTitle() ?? "Action") + " in progress.";
            if (modifiesOtherVariables)
            {
                title += " Modified variables will be updated.";
            }

            _notificationService.NotifyInfo(
                "Command sent to device",
                title,
                new DisplayOptions(DisplayDuration.For30Seconds),
                null);
        }

        private string? GetButtonTitle()
        {
            // A non-null value uses the single value's name and falls back to the data item name
            // when that name is null. A null value always uses the data item name.
            return _info.SingleValue.Value != null ? _info.SingleValue.Name ?? _info.DataItem.Name : _info.DataItem.Name;
        }
    }
}
