/*
 * Shows one command of a data item as a button leaf in the IODD tree. The constructor finds the
 * single value the command stands for among the data item's single values. With a device present,
 * it builds an action that writes that value through the sensor variable; without one, the button
 * has no action. Running the action posts an info notification, sets and writes the value, then
 * posts an error notification if the variable ends in an error state. The other properties return
 * fixed values such as empty access and an unknown range.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public class IoddButtonViewModel : IoddLeafItem, IPinnable, IIdentity, IHaveDataItem
	{
		readonly CommandInfo _info;
		readonly INotificationService _notificationService;
		readonly ISensorVariable _variable;

		public IoddButtonViewModel(CommandInfo info, ISensorVariable variable, IPinningContext pinningContext,
			bool hasDevice, INotificationService notificationService) : base(pinningContext)
		{
			_info = info;
			_variable = variable;
			_notificationService = notificationService;
			Name = _info.Name;

			// A command value with no match among the data item's single values is rejected, so a
			// constructed button always has its matching value.
			if (!info.DataItem.GetSingleValues().TryFindMatchForValue(info.SingleValue.Value, out var button))
			{
				throw new ArgumentException("Invalid button definition");
			}
			// Even with a device, CreateCommandExecutor may return null when the value type and
			// the variable type don't pair up.
			ValueEditor = new CommandItemViewModel(GetButtonTitle(), hasDevice ? CreateCommandExecutor(button, variable) : null);
			Description = _info.Description;
		}

		#region Properties

		public string Value => _info?.SingleValue?.Value?.ToString() ?? string.Empty;

		public string ValueName => _info?.SingleValue?.Name ?? string.Empty;

		public bool IsValueNameExplicitlySet => _info?.SingleValue?.IsNameExplicitlySet == true;

		public object ValueEditor { get; set; }

		public bool Downloading => false;

		public string Access => string.Empty;

		/// <summary>
		/// A new UnknownRangeInfo is created on each read.
		/// </summary>
		public RangeInfo RangeInfo => new UnknownRangeInfo();

		public string Description { get; set; }
		public System.Collections.Generic.IEnumerable<string> Children => null;

		/// <summary>
		/// Joining the variable id and the command value keeps several buttons on one variable
		/// distinct, for example id 42 with value 130 gives "42_130".
		/// </summary>
		public override string UniqueId => $"{_variable.Id}_{_info.SingleValue.Value}";

		public override Caliburn.Micro.Screen InfoViewModel =>
			new Visuals.UserControls.IoLink.VariableInfo.IoddVariableInfoPopupViewModel(this);

		public IDataItem Item => _info?.DataItem;

		#endregion

		Action CreateCommandExecutor(ISingleValue singleValue, ISensorVariable variable)
		{
			// The match is on the boxed runtime type: bool with a bool? variable, ulong with
			// ulong?, or long with long?. Any other pairing, such as a long value on a ulong?
			// variable, falls through to null.
			switch (singleValue.Value)
			{
				case bool boolValue when variable is ISensorVariable<bool?> booleanSensorVariable:
					return () =>
					{
						// The notice is posted before the write, so the user sees it even while
						// the write is blocking.
						NotifyCommandSent(variable.Item?.GetModifiesOtherVariables() ?? false);
						booleanSensorVariable.Value = boolValue;
						booleanSensorVariable.WriteToDevice();
						// The state is checked only after the write, because that is where a
						// failed command leaves its error state.
						CheckStateAndNotifyError(booleanSensorVariable);
					};
				case ulong ulongValue when variable is ISensorVariable<ulong?> uIntegerSensorVariable:
					return () =>
					{
						NotifyCommandSent(variable.Item?.GetModifiesOtherVariables() ?? false);
						uIntegerSensorVariable.Value = ulongValue;
						uIntegerSensorVariable.WriteToDevice();
						CheckStateAndNotifyError(uIntegerSensorVariable);
					};
				case long longValue when variable is ISensorVariable<long?> integerSensorVariable:
					return () =>
					{
						NotifyCommandSent(variable.Item?.GetModifiesOtherVariables() ?? false);
						integerSensorVariable.Value = longValue;
						integerSensorVariable.WriteToDevice();
						CheckStateAndNotifyError(integerSensorVariable);
					};
			}

			return null;
		}

		void CheckStateAndNotifyError(ISensorVariable sensorVariable)
		{
			// if the command set an error state on the variable, show the error text to the user
			if (sensorVariable.State is IVariableErrorState errorState)
			{
				_notificationService.NotifyError("Error executing command", errorState.ErrorText, new DisplayOptions(DisplayDuration.For5Seconds));
			}
		}

		void NotifyCommandSent(bool modifiesOtherVariables)
		{
			// For a title "Reset" the message is "Reset in progress.", or "Reset in progress.
			// Modified variables will be updated." when the flag is set.
			var message = (GetButtonTitle() ?? "Action") + " in progress.";
			if (modifiesOtherVariables)
			{
				message += " Modified variables will be updated.";
			}

			_notificationService.NotifyInfo("Command sent to device", message, new DisplayOptions(DisplayDuration.For5Seconds));
		}

		string GetButtonTitle()
		{
			// Uses the value's own name, and falls back to the data item's name when the value or
			// its name is null.
			return _info.SingleValue.Value != null ? _info.SingleValue.Name ?? _info.DataItem.Name : _info.DataItem.Name;
		}
	}
}
