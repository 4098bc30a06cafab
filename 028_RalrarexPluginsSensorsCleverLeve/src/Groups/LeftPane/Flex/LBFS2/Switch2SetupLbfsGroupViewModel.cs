/*
 * Binds the shared switch setup group layout to the second switch of 3014 flex devices.
 * SetupParameters fills the base class fields with switch-2 parameters from the device model,
 * using window min and max as the two set points, and builds the PWM and state visibility
 * conditions from the switch-2 output function states; the base layout then builds its sections
 * from those fields. SetupRelevantParameterCollection gathers the same eight parameters into one
 * collection.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LBFS2;

public class Switch2SetupLbfsGroupViewModel : SwitchSetupLbfsGroupViewModelBase
{
    public Switch2SetupLbfsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.Switch2;

    /// <summary>
    /// Checks run cheapest first: a non-flex item model, or a device model other than the 3014
    /// model, rejects the group before the document type is looked at.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        if (item.ItemModel is not IFlexSensor flexSensor)
            return false;

        if (DeviceModelManager.GetDeviceModelFor(flexSensor) is not CleverLevelFlexDeviceModel3014)
            return false;

        // Only the switch-2 monitoring and parametrization sub-documents host this group, so one
        // group serves both views.
        return doc is Switch2MonitoringDocViewModel or Switch2ParametrizationDocViewModel;
    }

    /// <summary>
    /// Has to assign every field the base InitializeComponents reads, because that method calls
    /// this first and then builds all sections from those fields.
    /// </summary>
    protected override void SetupParameters()
    {
        _periodTimeParam = DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.IPeriodTimeParameter>();
        _switchOutputFunctionParam = DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2OutputFunctionParameter>();
        _switchModeParam = DeviceModel.GetParameter<ISsc2SwitchModeParameter>();
        _setPoint1Param = DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2WindowMinParameter>();
        _setPoint2Param = DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2WindowMaxParameter>();
        _hysteresisParam = DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2HysteresisParameter>();
        _polarityParam = DeviceModel.GetParameter<ISsc2PolarityParameter>();
        _responseDelayParam = DeviceModel.GetParameter<ISsc2ResponseDelayParameter>();
        // Both conditions watch the switch-2 output function parameter: the PWM condition gates
        // the period time field, the state condition gates the switch point section.
        _pwmVisibilityCondition =
            new StateVisibilityCondition(_switchOutputFunctionParam, Parameters.Switch2OutputFunctionParameter.States.Ssc2Pwm);
        _stateVisibilityCondition =
            new StateVisibilityCondition(_switchOutputFunctionParam, Parameters.Switch2OutputFunctionParameter.States.Ssc2State);
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Fetches the parameters again rather than reusing the fields; the list holds the same
        // eight parameters that SetupParameters assigns, in the same order.
        var parameterCollection = new ParameterCollection(
            new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.IPeriodTimeParameter>(),
                DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2OutputFunctionParameter>(),
                DeviceModel.GetParameter<ISsc2SwitchModeParameter>(),
                DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2WindowMinParameter>(),
                DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2WindowMaxParameter>(),
                DeviceModel.GetParameter<CleverLevel.Parameters.Interfaces.ISwitch2HysteresisParameter>(),
                DeviceModel.GetParameter<ISsc2PolarityParameter>(),
                DeviceModel.GetParameter<ISsc2ResponseDelayParameter>(),
            }
        );
        _parameterCollection = parameterCollection;
    }
}
