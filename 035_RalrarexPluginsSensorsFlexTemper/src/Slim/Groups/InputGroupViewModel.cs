/*
 * Builds the input settings group shown for a DocViewModelBase whose sensor maps to a
 * FlexTopExcept2203DeviceModelBase. The group has lower and upper range fields, a cable resistance
 * field, an optional auto compensation button and a calculated sensor offset field, each shown or
 * hidden by the sensor type class. Auto compensation runs as a background task. It asks the user
 * to confirm, blocks the UI with a dialog, pauses continuous measurement and takes one reading to
 * compute a resistance. It then checks that value against the device maximum, asks the user to
 * apply it, and writes it to the cable resistance parameter. A user refusal or an out-of-range
 * result ends the task as cancelled rather than faulted, so the notification reports a cancel with
 * the message of the step that stopped it.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups;

public class InputGroupViewModel
    :
        ShowWhenAllReadGroupViewModelBase<FlexTopExcept2203DeviceModelBase>
{
	private readonly INotificationService _notificationService;
	private readonly Caliburn.Micro.IWindowManager _windowManager;

	public InputGroupViewModel(IDeviceModelManager deviceModelManager, Caliburn.Micro.IWindowManager windowManager, INotificationService notificationService) : base(deviceModelManager)
	{
		_windowManager = windowManager;
		_notificationService = notificationService;
	}

	public override string DisplayName => GroupTitles.InputSettings;

	public override int SortingIndex => 2;

	/// <summary>
	/// Looked up from the current device model on every access rather than cached.
	/// </summary>
	private DeviceMeasurementService MeasurementService => DeviceModel.GetService<DeviceMeasurementService>();

	public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
	{
		// Only the doc type and the mapped device model type decide association; an item whose
		// model is not an ISensor reaches GetDeviceModelFor as null.
		return doc is DocViewModelBase &&
			   DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is
				   FlexTopExcept2203DeviceModelBase;
	}

	protected override void InitializeComponents()
	{
		StateVisibilityCondition ohm2WireVisibility = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Ohm2Wire);
		StateVisibilityCondition rtd2WireVisibility = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd2Wire);
		StateVisibilityCondition potmeter2WireVisibility = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Potmeter2Wire);
		// The three 2-wire sensor states are combined with Or, so cable resistance and its auto
		// compensation button appear only for 2-wire connections.
		CombinedVisibilityCondition twoWireVisibility = new(
			CombinedVisibilityCondition.Operator.Or,
			ohm2WireVisibility,
			rtd2WireVisibility,
			potmeter2WireVisibility);
		StateVisibilityCondition rtd2WireVisibility2 = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd2Wire);
		StateVisibilityCondition rtd3WireVisibility = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd3Wire);
		StateVisibilityCondition rtd4WireVisibility = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd4Wire);
		// Separate RTD condition instances combined with Or show the offset field for 2, 3 and 4
		// wire RTDs.
		CombinedVisibilityCondition rtdSensorTypeVisibility = new(
			CombinedVisibilityCondition.Operator.Or,
			rtd2WireVisibility2,
			rtd3WireVisibility,
			rtd4WireVisibility);


		AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<UserLrvParameter>()));
		AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<UserUrvParameter>()));
		AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CableResistanceParameter>()))
			.AddVisibilityCondition(twoWireVisibility);
		// Te2Ter8 models still show the cable resistance field but get no auto compensation
		// button.
		if (DeviceModel is not Te2Ter8DeviceModel)
		{
			AddComponent(new DeviceGroupButtonViewModel("Auto compensation", DoAutoCompensation))
				.AddVisibilityCondition(twoWireVisibility);
		}

		AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<SensorOffsetCalculatedParameter>()))
			.AddVisibilityCondition(rtdSensorTypeVisibility);
	}

	protected override void SetupRelevantParameterCollection()
	{
		// Lists the same four parameters that back the text box components added in
		// InitializeComponents.
		List<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> parameters = new()
		{
			DeviceModel.GetParameter<UserLrvParameter>(),
			DeviceModel.GetParameter<UserUrvParameter>(),
			DeviceModel.GetParameter<CableResistanceParameter>(),
			DeviceModel.GetParameter<SensorOffsetCalculatedParameter>()
		};

		_parameterCollection = new ParameterCollection(parameters);
	}
	
	private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<InputGroupViewModel>.Create();
	
	[SuppressMessage("Usage", "PH_S020:Method is assigned to event but event is not removed", Justification = "OK")]
	private async Task DoAutoCompensation()
	{
		// Any answer other than an explicit OK, including false or null, stops here before the
		// device is touched.
		bool? shallProceed = await ConfirmProceed();
		if (shallProceed != true)
		{
			return;
		}
		
		// Written inside the worker and read later by the cancel-info lambda, so the notification
		// shows the message of whichever step cancelled.
		string? cancelledDisplayMsg = null;
		DialogViewModel? dialogToPreventUserInteraction = null;
		// Device work runs off the UI thread; the dialogs it needs are marshalled back through
		// Caliburn.Micro.Execute.
		Task workerTask = Task.Run(async () =>
		{
			dialogToPreventUserInteraction = ShowDialogToPreventUserInteraction();
			// Measurement is paused before the try block, and the finally block restores the
			// earlier setting on success, cancellation or error.
			Action restorePreviousMeasurementSetting = await DisableMeasurement();
			try
			{
				double measuredResistance = CalculateMeasuredResistance();
				// The blocking dialog is closed before the interactive dialogs so it does not
				// cover them, and nulling it tells the outer handler it is already gone.
				await dialogToPreventUserInteraction.TryCloseAsync();
				dialogToPreventUserInteraction = null;
				await ValidateInRange(measuredResistance);
				await ConfirmApply(measuredResistance);
				DeviceModel.GetParameter<CableResistanceParameter>().ScaledValue = measuredResistance;
			}
			catch (TaskCanceledException e)
			{
				cancelledDisplayMsg = e.Message;
				// Rethrowing leaves workerTask in the Canceled state, so the notification uses the
				// canceled info rather than the faulted info.
				throw;
			}
			finally
			{
				restorePreviousMeasurementSetting();
			}
		});

		
		// The task and these texts for progress, completion, cancellation and fault go to Notify,
		// which reports the outcome for 30 seconds.
		TaskOptions taskOptions = new("Auto compensation...", "Calculating 2 wire resistance value...", null);
		taskOptions.AddCompletionInfo("Auto compensation finished", "The auto compensation has been completed.", null, NotificationType.Success);
		// The text is given as lambdas so it is read after cancellation, once cancelledDisplayMsg
		// has been set.
		taskOptions.AddCanceledInfo(() => "Auto compensation not applied", () => cancelledDisplayMsg, null, NotificationType.Info);
		taskOptions.AddFaultedInfo("Auto compensation failed", "Couldn't complete auto compensation due to an error.", null, NotificationType.Error);		
		_notificationService.Notify(workerTask, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));

		try
		{
			// A cancelled task is already reported by the notification, so its exception is
			// swallowed. Other errors are logged, and the blocking dialog is closed if it is still
			// open, for example when the calculation threw before closing it.
			await workerTask;
		}
		catch (TaskCanceledException)
		{
		}
		catch (Exception e)
		{
			Logger.Error(e, "Exception during " + nameof(DoAutoCompensation));
			if (dialogToPreventUserInteraction is not null)
			{
				await dialogToPreventUserInteraction.TryCloseAsync();
			}
		}
	}

	private async Task<bool?> ConfirmProceed()
	{
		// The prompt names PT500 for FlexTop2204 models and PT100 for all others, whatever the
		// variable name says.
		string pt500 = DeviceModel is FlexTop2204DeviceModel ? "PT500" : "PT100";
		return await _windowManager.ShowSelfClosingDialogAsync(this,
			new DialogViewModel("Start 2-wire cable compensation?", $"To start the automatic cable resistance calculation, short circuit the {pt500} element and press 'Ok'."));
	}

	private DialogViewModel ShowDialogToPreventUserInteraction()
	{
		// The dialog gets this view model and a one-minute TimedDeactivate as its deactivation
		// sources, and closing it from the UI is disabled.
		TimedDeactivate timedDeactivate = new(TimeSpan.FromMinutes(1), CancellationToken.None);
		Caliburn.Micro.IDeactivate[] preventUserInteractionParameters = [timedDeactivate, this];
		var dialogToPreventUserInteraction = new DialogViewModel("Auto compensation in progress...",
			"Running auto compensation. This may take some time.",
			defaultButtons: DefaultButtons.None)
		{
			DisableClosingFromUi = true,
		};
		// The dialog is started on the UI thread without waiting, and the instance is returned at
		// once so the worker can close it later.
		Caliburn.Micro.Execute.BeginOnUIThread(() => _windowManager.ShowSelfClosingDialogAsync(preventUserInteractionParameters, dialogToPreventUserInteraction));
		return dialogToPreventUserInteraction;
	}

	private async Task<Action> DisableMeasurement()
	{
		// The returned closure puts back this earlier value; waiting for the running measurement
		// to finish keeps it from overlapping the single measurement.
		bool previousMeasurementSetting = MeasurementService.MeasurementEnabled;
		MeasurementService.MeasurementEnabled = false;
		await MeasurementService.WaitForMeasurementFinished(CancellationToken.None);
		return () => MeasurementService.MeasurementEnabled = previousMeasurementSetting;
	}

	private double CalculateMeasuredResistance()
	{
		// After one measurement, the AD value, its bounds and the alfa and beta coefficients are
		// forced to update so the values read below come from that measurement.
		MeasurementService.StartSingleMeasurement();
		DeviceModel.GetParameter<ADValueParameter>().ForceUpdate();
		DeviceModel.GetParameter<ADMinParameter>().ForceUpdate();
		DeviceModel.GetParameter<ADMaxParameter>().ForceUpdate();
		DeviceModel.GetParameter<AlfaParameter>().ForceUpdate();
		DeviceModel.GetParameter<BetaParameter>().ForceUpdate();
		long adValue = DeviceModel.GetParameter<ADValueParameter>().Value;
		long adMin = DeviceModel.GetParameter<ADMinParameter>().Value;
		long adMax = DeviceModel.GetParameter<ADMaxParameter>().Value;
		long alfa = DeviceModel.GetParameter<AlfaParameter>().Value;
		long beta = DeviceModel.GetParameter<BetaParameter>().Value;
		DeviceSpecificValues specificValues = DeviceModel.SpecificValues;
		// The device-specific resolution, table offset and rack subtraction value set up the
		// calculator for this model.
		AutoCompensationCalculator calculator = new(specificValues.Resolution, specificValues.TableOffset, specificValues.RackCalculationSubtractionValue);
		return calculator.CalculateResistance(adValue, adMin, adMax, alfa, beta);
	}

	private async Task ValidateInRange(double measuredResistance)
	{
		int maxCableResistance = DeviceModel.SpecificValues.MaxCableResistance;
		// NaN needs its own check because NaN > max is false. Example: max 50 and measured 63.27
		// shows "63.27 Ohm" against "50.00 Ohm" and cancels.
		bool resultOutsideOfValidRange = double.IsNaN(measuredResistance) || measuredResistance > maxCableResistance;
		if (resultOutsideOfValidRange)
		{
			await Caliburn.Micro.Execute.OnUIThreadAsync(async () =>
			{
				DialogViewModel invalidRangeDialog = new(
					"2-Wire Cable Compensation",
					$"The measured cable resistance of {measuredResistance:F2} Ohm is higher than the maximum value of {maxCableResistance:F2} Ohm. Can't apply cable compensation.",
					DialogSize.Small,
					DefaultButtons.Ok);
				await _windowManager.ShowSelfClosingDialogAsync(this, invalidRangeDialog);
			});



			// Thrown after the dialog is dismissed; its message becomes the cancel notification
			// text.
			throw new TaskCanceledException("Measured cable resistance was outside valid range.");
		}

	}

	private async Task ConfirmApply(double measuredResistance)
	{
		await Caliburn.Micro.Execute.OnUIThreadAsync(async () =>
		{
			DialogViewModel applyCompensationDialog = new(
				"2-Wire Cable Compensation",
				$"The measured cable resistance is {measuredResistance:F2} Ohm.\r\nIf you want to apply the value, remove the short circuit and press 'Apply'.",
				DialogSize.Small,
				DefaultButtons.None);
			// The boolean given with each button is the value the check below treats as apply.
			applyCompensationDialog.DialogButtonDefinitions.Add(new DialogButtonDefinition("Apply", null, true));
			applyCompensationDialog.DialogButtonDefinitions.Add(new DialogButtonDefinition("Cancel", null, false));
			bool? apply = await _windowManager.ShowSelfClosingDialogAsync(this, applyCompensationDialog);
			// Pressing Cancel or closing the dialog any other way both count as a refusal.
			if (apply != true)
			{
				// Cancelling here leaves the cable resistance parameter unchanged, and the finally
				// block still restores measurement.
				throw new TaskCanceledException("Measured cable resistance was discarded by the user.");
			}
		});
	}
}
