/*
 * Registers the OMxx sensor plugin's services and views with an Autofac container. Load first
 * calls base-class helpers for the shared sensor services, the plugin, its device model type
 * provider, texts and help tip storage. It then registers group content view models, each exposed
 * as IGroupContentViewModel, with constructor parameters for the document view models they are
 * associated with, help ids and display texts.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.SensorPlugin.HelpIdSets;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using ParameterSetupGroupViewModel = Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSetupGroupViewModel;

namespace Ralrarex.Plugins.Sensors.OMxx;

public class Installer: SensorPluginInstaller
{
    /// <summary>
    /// Help ids for the measuring range group; this one instance is handed to that registration in
    /// Load.
    /// </summary>
    private readonly MeasurementRangeHelpIdSet _helpIdSetForMeasurementRange = new()
    {
        RangeLimitId = "OMxx.MeasuringRangeLimits",
        ZeroPositionId = "OMxx.MeasuringRangeZeroPosition",
    };
        
    protected override void Load(ContainerBuilder builder)
    {
        RegisterSensorCommons(builder);
            
        RegisterSensorPlugin<SensorPlugin>(builder);
            
        RegisterDeviceModelTypeProvider<OMxxDeviceModelTypeProvider>(builder);

        RegisterPluginTexts<OMxxPluginTexts>(builder);

        RegisterHelpTipStorage(builder);
            
        // The parameter name and doc type array are passed to the helper, which ties the parameter
        // setup group to the parametrization document.
        RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(ParametrizationDocViewModel) });
            
        RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OMxxDeviceModelBase>) });

        // Autofac matches these WithParameter values to constructor parameters by name, so
        // renaming a constructor parameter stops the value from being supplied.
        builder
            .RegisterType<OperationTimeGroupViewModel>()
            .As<Common.PluginInterfaces.IGroupContentViewModel>()
            .WithParameter("powerUpText", "Since power on")
            .WithParameter("lifeTimeText", "Total")
            .WithParameter("resetText", "Resettable")
            .WithParameter("resetButtonText", "Reset")
            .WithParameter("showUnitSelection", false)
            .WithParameter("associatedDocTypes",
                new[] { typeof(CmDocViewModel) });
            
        builder
            .RegisterType<StatesGroupViewModel>()
            .As<Common.PluginInterfaces.IGroupContentViewModel>()
            .WithParameter("helpId", "OMxx.MeasurementStates")
            .WithParameter("associatedDocTypes",
                new[] { typeof(DeviceDocBaseViewModel<OMxxDeviceModelBase>) });
            
        // Unlike the other groups, this association goes through WithAssociatedConditions with
        // Associate.WithDoc instead of an associatedDocTypes array.
        builder
            .RegisterType<ConditionDataGroupViewModel>()
            .As<Common.PluginInterfaces.IGroupContentViewModel>()
            .WithAssociatedConditions(Associate.WithDoc<DeviceDocBaseViewModel<OMxxDeviceModelBase>>())
            .WithParameter("helpId", "OMxx.MeasurementConditionValues");

        // Lists two document types, so the measuring range group is associated with both
        // monitoring and parametrization documents.
        builder
            .RegisterType<MeasuringRangeGroupViewModel>()
            .As<Common.PluginInterfaces.IGroupContentViewModel>()
            .WithParameter("measurementRangeHelpIdSet", _helpIdSetForMeasurementRange)
            .WithParameter("associatedDocTypes",
                new[] { typeof(MonitoringDocViewModel),
                typeof(ParametrizationDocViewModel) });
    }
}
