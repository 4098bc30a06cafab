/*
 * Builds the analog output settings group for a device view and runs teach operations for the
 * output's minimum and maximum distance. The group attaches to input/output documents whose device
 * model carries an analog output addition. Initialization adds a distance section and an output
 * section, and picks the teach buttons by the concrete addition type. For one addition type the
 * buttons call TeachMin and TeachMax. These run on a worker thread, read the measurement signal
 * captured during initialization, and pass a command, the parameters and the allowed bounds to the
 * shared teach helper.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.InputOutput
{
  public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
  {
    private readonly AnalogOutputTeachHelper _teachHelper;
    /// <summary>
    /// Set in InitializeDeviceGroupComponents; it stays null when the measurement signal is missing
    /// or its base signal is not a ScaledSignal&lt;Int32&gt;, and the teach methods then pass NaN
    /// as the current distance.
    /// </summary>
    private ScaledSignal<Int32> _signal;

    public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager, INotificationService notificationService) : base(deviceModelManager)
    {
      // One helper per group, shared by both teach methods.
      this._teachHelper = new AnalogOutputTeachHelper(notificationService);
    }

    public override String DisplayName => GroupTitles.AnalogOutput;
    public override Int32 SortingIndex => 10;

    public override Boolean IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
      // Both document checks must pass; a null device model makes the addition test compare null
      // to true, which yields false.
      return doc is DeviceDocBaseViewModel<UxxxDeviceModelBase> docViewModel && (docViewModel.DeviceModel?.HasAddition<IAnalogOutputAddition>() == true && doc is InputOutputDoc1ViewModelBase);
    }

    protected override void InitializeDeviceGroupComponents()
    {
      // Skips building sections when the device model reports no analog output addition.
      if (this.DeviceModel?.HasAddition<IAnalogOutputAddition>() == false)
        return;
      IAnalogOutputAddition analogOutputAddition = this.DeviceModel.GetAddition<IAnalogOutputAddition>();
      DeviceGroupSectionViewModel distanceSection = this.AddSection(new DeviceGroupSectionViewModel("Distance configuration"));
      // Each process-value text box is added only if the model exposes that parameter.
      if (this.DeviceModel.HasParameter<AnalogOutputMinProcessValueParameter>())
        distanceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(this.DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>()));
      if (this.DeviceModel.HasParameter<AnalogOutputMaxProcessValueParameter>())
        distanceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(this.DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>()));
      // The concrete addition type decides the teach path: this type gets buttons that run the
      // local TeachMin and TeachMax, the UF300 type gets buttons bound directly to device
      // commands, and any other type gets no teach buttons.
      if (analogOutputAddition is AnalogOutputAddition)
      {
        distanceSection.AddComponent(new DeviceGroupButtonViewModel("Teach min. distance", () => this.TeachMin()));
        distanceSection.AddComponent(new DeviceGroupButtonViewModel("Teach max. distance", () => this.TeachMax()));
      }
      if (analogOutputAddition is UF300AnalogOutputAddition)
      {
        distanceSection.AddComponent(new DeviceGroupButtonViewModel(this.DeviceModel.GetCommand<TeachAnalogOutputMinDistanceCommand>()));
        distanceSection.AddComponent(new DeviceGroupButtonViewModel(this.DeviceModel.GetCommand<TeachAnalogOutputMaxDistanceCommand>()));
      }
      // Unlike the process-value parameters, the output min and max value parameters below are
      // fetched without an existence check.
      DeviceGroupSectionViewModel outputSection = this.AddSection(new DeviceGroupSectionViewModel(analogOutputAddition.AnalogOutputType + " configuration"));
      DeviceGroupTextAndTextBoxViewModel minValueViewModel = new DeviceGroupTextAndTextBoxViewModel(this.DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>());
      DeviceGroupTextAndTextBoxViewModel maxValueViewModel = new DeviceGroupTextAndTextBoxViewModel(this.DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>());
      outputSection.AddComponent(minValueViewModel);
      outputSection.AddComponent(maxValueViewModel);
      this._signal = this.DeviceModel.GetSignal<IMeasurementValueSignal>()?.BaseSignal as ScaledSignal<Int32>;
    }

    private Task TeachMin()
    {
      return Task.Run(() =>
      {
        // Checked again inside the task because it runs later on the thread pool, after the button
        // press.
        if (this.DeviceModel == null || !this.DeviceModel.HasAddition<AnalogOutputAddition>())
          return;
        // Refreshes the max process value before it is read as the upper bound for the taught
        // minimum.
        this.DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>().UpdateIfDynamicOrNotInSync();
        DistanceParameter parameter = this.DeviceModel.GetParameter<DistanceParameter>();
        // NaN when there is no signal or the signal reports NaN; otherwise the raw unscaled
        // reading.
        Double currentDistance = this._signal == null || this._signal.IsNaN ? Double.NaN : this._signal.UnscaledValue;
        // Lower bound is the distance limiter minimum divided by the parameter factor, for example
        // Min 100 with Factor 10 gives 10; upper bound is the current max process value.
        this._teachHelper.TeachAnalogOutput(this.DeviceModel.GetCommand<TeachAnalogOutputMinDistanceCommand>(), this.DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(), this.DeviceModel.GetParameter<IMdcSourceParameter>(), currentDistance, parameter.Limiter.Min / parameter.Factor, (Double) this.DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>().Value);
      });
    }

    private Task TeachMax()
    {
      return Task.Run(() =>
      {
        if (this.DeviceModel == null || !this.DeviceModel.HasAddition<AnalogOutputAddition>())
          return;
        // Mirrors TeachMin: refreshes the min process value before it is used as the lower bound.
        this.DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>().UpdateIfDynamicOrNotInSync();
        DistanceParameter parameter = this.DeviceModel.GetParameter<DistanceParameter>();
        Double currentDistance = this._signal == null || this._signal.IsNaN ? Double.NaN : this._signal.UnscaledValue;
        // Lower bound is the current min process value; upper bound is the limiter maximum divided
        // by the factor, for example Max 5000 with Factor 10 gives 500.
        this._teachHelper.TeachAnalogOutput(this.DeviceModel.GetCommand<TeachAnalogOutputMaxDistanceCommand>(), this.DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(), this.DeviceModel.GetParameter<IMdcSourceParameter>(), currentDistance, (Double) this.DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>().Value, parameter.Limiter.Max / parameter.Factor);
      });
    }
  }
}
