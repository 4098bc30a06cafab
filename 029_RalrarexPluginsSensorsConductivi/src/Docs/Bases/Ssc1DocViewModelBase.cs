/*
 * Adapts the shared switch document to switch 1. It names the document and the binary chart after
 * switch 1 and supplies the base with switch 1's source parameter, window parameter collection,
 * state signal and chart key. The source chart options come from the switch addition, built from
 * the source parameter, the switch 1 window parameters and IsMonitoring.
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

public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
{
    protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) =>
        DisplayName = DocTitles.Switch1;

    /// <summary>
    /// Without this override the base would use DisplayName, which the constructor sets to the same
    /// title.
    /// </summary>
    protected override string SscBinaryChartTitle => DocTitles.Switch1;

    /// <summary>
    /// The null-conditional yields null while no device model is loaded.
    /// </summary>
    protected override ParameterCollection SscParameterCollection => DeviceModel?.Ssc1WindowParameters;

    /// <summary>
    /// The subtitle shows the state title of the switch 1 source parameter and follows its changes.
    /// </summary>
    protected override ILongParameter GetStateParameterForSubTitle()
    {
        return DeviceModel.GetParameter<ISsc1SourceParameter>();
    }

    protected override IStateSignal GetSscStateSignal()
    {
        return DeviceModel.GetSignal<ISsc1StateSignal>();
    }

    protected override Enum GetSscChartKey()
    {
        return ChartKeys.Ssc1Binary;
    }

    protected override IEnumerable<ConditionalChartSource> GetSourceDescriptions()
    {
        // The same source parameter feeds both the subtitle and the source descriptions, so the
        // source chart options match the subtitle.
        var parameter = DeviceModel.GetParameter<ISsc1SourceParameter>();
        var setOfParameters = DeviceModel.Ssc1WindowParameters;
        return DeviceModel.GetAddition<SwitchAdditionBase>()
            .GetChartSourceDescriptions(parameter, setOfParameters, IsMonitoring);
    }
}
