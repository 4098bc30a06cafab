/*
 * Builds the acceleration safety document. It gathers the SRDO3 communication parameters and the
 * acceleration application parameters from the device model into one SafetyModuleConfiguration. It
 * then hosts a SafetySetupWithTraceViewModel built from that configuration. Device tracking,
 * activation and signature-triggered SRDO updates come from SafetyDocViewModelBase, which hands
 * its stored CanOpenDevice to the setup view model this class creates.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs.SafetyConfiguration.SubDocs.Switch.SubDocs;

public sealed class SafetyAccelerationDocViewModel : SafetyDocViewModelBase
{
    /// <summary>
    /// Passed only to the setup view model built in InitializeDeviceDocComponents; the base class
    /// does not receive it.
    /// </summary>
    private readonly IWindowManager _windowManager;
    private readonly ICrcToolInfo _crcToolInfo;
    /// <summary>
    /// This class keeps its own device reference, separate from the private one in the base class
    /// that ActivateContent uses.
    /// </summary>
    private CanOpenDevice _canOpenDevice;

    public SafetyAccelerationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IWindowManager windowManager,
        IClipboard clipboard,
        ICrcToolInfo crcToolInfo,
        ISafetyConfigurationEventDistributor safetyConfigurationEventDistributor)
        : base(deviceModelManager, clipboard, safetyConfigurationEventDistributor)
    {
        _windowManager = windowManager;
        _crcToolInfo = crcToolInfo;
        DisplayName = DocTitles.Acceleration;
    }

    /// <summary>
    /// Fixed value; SafetyPositionDocViewModel returns 0 for the same property.
    /// </summary>
    public override int SortingIndex => 2;

    /// <summary>
    /// Matches only items of type SwitchSafetyTabbedDocViewModel; any other item yields false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is SwitchSafetyTabbedDocViewModel;

    public override void UpdateCurrentItem(IItemModelContainer? item)
    {
        // Runs first so the base class stores the new device, which is the reference
        // ActivateContent later hands to the setup view model.
        base.UpdateCurrentItem(item);

        var canOpenDevice = item?.ItemModel as CanOpenDevice;
        // A null item, an item whose model is not a CanOpenDevice, or the device already held all
        // leave the field unchanged.
        if (canOpenDevice is null || _canOpenDevice == canOpenDevice)
        {
            return;
        }

        _canOpenDevice = canOpenDevice;
    }

    protected override void InitializeDeviceDocComponents()
    {
        // Kept in a local because the same instance is both the first communication entry and the
        // configuration's InformationDirectionParameter.
        var srdo3InformationDirectionParameter = DeviceModel.GetParameter<ISrdo3InformationDirectionParameter>();
        // Communication side: the SRDO3 direction, refresh time, validation time and both COB-ID
        // parameters. The base class copies these same COB-ID parameters into SRDO 3 after a
        // successful validation.
        var communicationParameters = new List<INumericParameter>
        {
            srdo3InformationDirectionParameter,
            DeviceModel.GetParameter<ISrdo3RefreshTimeParameter>(),
            DeviceModel.GetParameter<ISrdo3ValidationTimeParameter>(),
            DeviceModel.GetParameter<ISrdo3CobId1Parameter>(),
            DeviceModel.GetParameter<ISrdo3CobId2Parameter>()
        };

        // Application side, ten parameters: code sequence and preset value, then a speed group and
        // an acceleration group, each with source selector, integration time, multiplier and
        // divider.
        var applicationParameters = new List<INumericParameter>
        {
            DeviceModel.GetParameter<IAccelerationCodeSequenceParameter>(),
            DeviceModel.GetParameter<IAccelerationPresetValueParameter>(),
            DeviceModel.GetParameter<IAccelerationSpeedSourceSelectorParameter>(),
            DeviceModel.GetParameter<IAccelerationSpeedIntegrationTimeParameter>(),
            DeviceModel.GetParameter<IAccelerationSpeedMultiplierValueParameter>(),
            DeviceModel.GetParameter<IAccelerationSpeedDividerValueParameter>(),
            DeviceModel.GetParameter<IAccelerationSourceSelectorParameter>(),
            DeviceModel.GetParameter<IAccelerationIntegrationTimeParameter>(),
            DeviceModel.GetParameter<IAccelerationMultiplierValueParameter>(),
            DeviceModel.GetParameter<IAccelerationDividerValueParameter>()
        };

        // Pairs each parameter list with its own signature parameter. The application-valid and
        // configuration-valid parameters are the same ones the position document uses.
        var safetyModuleConfiguration = new SafetyModuleConfiguration
        {
            ApplicationTitle = "Acceleration Parameter - 3100h",
            CommunicationTitle = "SRDO3 Configuration - 1303h",
            ConfigurationText = "SRDO3 Configuration",
            InformationDirectionParameter = srdo3InformationDirectionParameter,
            ApplicationValidParameter = DeviceModel.GetParameter<ISafetyApplicationValidParameter>(),
            ConfigurationValidParameter = DeviceModel.GetParameter<ISafetyConfigurationValidParameter>(),
            ApplicationParameters = applicationParameters,
            CommunicationParameters = communicationParameters,
            ApplicationSignature = DeviceModel.GetParameter<IAccelerationConfigurationSignatureParameter>(),
            CommunicationSignature = DeviceModel.GetParameter<ISrdo3SignatureParameter>()
        };
        // Assigning through the property raises change notification. A non-null value here is what
        // lets the base ActivateContent assign the device, activate the view model and subscribe
        // to signature validation requests.
        SafetySetupWithTraceViewModel = new SafetySetupWithTraceViewModel(_windowManager,
            safetyModuleConfiguration, _clipboard, _crcToolInfo, DeviceModel);
        // Registers the setup view model as a component of this document.
        AddDeviceDocComponent(SafetySetupWithTraceViewModel);
    }
}
