/*
 * Defines the license-feature group for DFON devices, offered on the monitoring and
 * parametrization display-configuration documents. InitializeComponents gathers the calculated
 * license key, the serial number, the relay-feature-enabled parameter and the device model's
 * licensed-feature info into one LicenseKeyGroupSetupObject. It then adds a read-only state row
 * for the enabled flag and a license key entry that receives the setup object and the window
 * manager. Only the enabled flag and the serial number make up the relevant parameter collection;
 * the calculated license key parameter is not in it.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane;

public class LicenseFeatureGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
{
    /// <summary>
    /// Injected window manager, passed on to the license key text box component.
    /// </summary>
    private readonly IWindowManager _windowManager;

    public LicenseFeatureGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager) : base(
        deviceModelManager)
    {
        _windowManager = windowManager;
    }

    public override string DisplayName => GroupTitles.LicenseFeature;

    public override int SortingIndex => 6;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DisplayConfigurationMonitoringDocViewModel or DisplayConfigurationParametrizationDocViewModel;
    }

    protected override void InitializeComponents()
    {
        LicenseKeyCalculatedParameter limitingParameter = DeviceModel.GetParameter<LicenseKeyCalculatedParameter>();
        ISerialNumberParameter serialNumberParameter = DeviceModel.GetParameter<ISerialNumberParameter>();
        // Is null when the device model does not implement IHaveLicensedFeature; that null goes
        // into the setup object unchanged.
        IHaveLicensedFeature? featureInfo = DeviceModel as IHaveLicensedFeature;
        IRelayFeatureEnabledParameter licenseEnabledParameter = DeviceModel.GetParameter<IRelayFeatureEnabledParameter>();
        var keyGroupSetupObject = new LicenseKeyGroupSetupObject
        {
            InputLimitingParameter = limitingParameter,
            LicensedFeature = featureInfo,
            LicsenseEnableParameter = licenseEnabledParameter,
            SerialNumberParam = serialNumberParameter
        };
        // The state row and the setup object use the same enabled-flag parameter instance.
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(licenseEnabledParameter, false));
        AddComponent(new LicenseKeyTextBoxViewModel(keyGroupSetupObject, _windowManager));
    }

    protected override void SetupRelevantParameterCollection()
    {
        List<IDeviceParameter> list = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<IRelayFeatureEnabledParameter>(),
            DeviceModel.GetParameter<ISerialNumberParameter>()
        };
        _parameterCollection = new ParameterCollection(list);
    }
}
