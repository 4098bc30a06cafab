/*
 * Adapts the shared switch document to switch 2. The document is named after switch 2 and supplies
 * its source parameter, window parameters, state signal and chart key. The binary chart title is
 * not overridden, so it falls back to DisplayName, which the constructor sets to the switch 2
 * title. Source chart options are built by the switch addition from these switch 2 inputs and
 * IsMonitoring.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;

public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
{
    protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Switch2;
    }

    /// <summary>
    /// Returns null when no device model is loaded.
    /// </summary>
    protected override ParameterCollection SscParameterCollection => DeviceModel?.Ssc2WindowParameters;

    protected override ILongParameter GetStateParameterForSubTitle()
    {
        return DeviceModel.GetParameter<ISsc2SourceParameter>();
    }

    protected override IStateSignal GetSscStateSignal()
    {
        return DeviceModel.GetSignal<ISsc2StateSignal>();
    }

    /// <summary>
    /// A chart key separate from switch 1 gives this document its own chart settings.
    /// </summary>
    protected override Enum GetSscChartKey()
    {
        return ChartKeys.Ssc2Binary;
    }

    protected override IEnumerable<ConditionalChartSource> GetSourceDescriptions()
    {
        var parameter = DeviceModel.GetParameter<ISsc2SourceParameter>();
        var setOfParameters = DeviceModel.Ssc2WindowParameters;
        // The same SwitchAdditionBase serves both switches; only the switch 2 source parameter and
        // window parameters passed in make these descriptions specific to switch 2.
        return DeviceModel.GetAddition<SwitchAdditionBase>()
            .GetChartSourceDescriptions(parameter, setOfParameters, IsMonitoring);
    }
}
