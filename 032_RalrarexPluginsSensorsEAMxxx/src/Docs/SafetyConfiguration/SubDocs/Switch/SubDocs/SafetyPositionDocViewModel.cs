/*
 * Builds the position safety document on top of SafetyDocViewModelBase. It collects the SRDO1
 * communication parameters and two position application parameters into a
 * SafetyModuleConfiguration and hosts a SafetySetupWithTraceViewModel made from it. On activation,
 * the base class binds that view model to the current CanOpenDevice. After a successful
 * validation, the base class copies the SRDO1 COB-ID values listed here into SRDO 1.
 */
using Ralrarex.Common.PluginInterfaces;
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

public sealed class SafetyPositionDocViewModel : SafetyDocViewModelBase
{
    /// <summary>
    /// Used only to build the setup view model.
    /// </summary>
    private readonly IWindowManager _windowManager;
    private readonly ICrcToolInfo _crcToolInfo;

    public SafetyPositionDocViewModel(
        IWindowManager windowManager, IDeviceModelManager deviceModelManager,
        IClipboard clipboard, ICrcToolInfo crcToolInfo, 
        ISafetyConfigurationEventDistributor safetyConfigurationEventDistributor): base(deviceModelManager, clipboard, safetyConfigurationEventDistributor)
    {
        _windowManager = windowManager;
        _crcToolInfo = crcToolInfo;
        DisplayName = DocTitles.Position;
    }

    /// <summary>
    /// The acceleration document returns 2 for the same property.
    /// </summary>
    public override int SortingIndex => 0;

    /// <summary>
    /// Only SwitchSafetyTabbedDocViewModel items match; everything else yields false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is SwitchSafetyTabbedDocViewModel;

    protected override void InitializeDeviceDocComponents()
    {
        // The same instance goes into the communication list and into
        // InformationDirectionParameter.
        var srdo1InformationDirectionParameter = DeviceModel.GetParameter<ISrdo1InformationDirectionParameter>();
        // Uses the same layout as the SRDO3 list in the acceleration document: direction, refresh
        // time, validation time, then the two COB-IDs.
        var communicationParameters = new List<INumericParameter>
        {
            srdo1InformationDirectionParameter,
            DeviceModel.GetParameter<ISrdo1RefreshTimeParameter>(),
            DeviceModel.GetParameter<ISrdo1ValidationTimeParameter>(),
            DeviceModel.GetParameter<ISrdo1CobId1Parameter>(),
            DeviceModel.GetParameter<ISrdo1CobId2Parameter>()
        };

        // Only the code sequence and preset value, compared with ten parameters in the
        // acceleration document.
        var applicationParameters = new List<INumericParameter>
        {
            DeviceModel.GetParameter<IPositionCodeSequenceParameter>(),
            DeviceModel.GetParameter<IPositionPresetValueParameter>()
        };

        // The application-valid and configuration-valid parameters are the ones the acceleration
        // document also uses; the signatures are the position and SRDO1 ones.
        var safetyModuleConfiguration = new SafetyModuleConfiguration
        {
            ApplicationTitle = "Position Parameter - 6100h",
            CommunicationTitle = "SRDO1 Configuration - 1301h",
            ConfigurationText = "SRDO1 Configuration",
            InformationDirectionParameter= srdo1InformationDirectionParameter,
            ApplicationValidParameter = DeviceModel.GetParameter<ISafetyApplicationValidParameter>(),
            ConfigurationValidParameter = DeviceModel.GetParameter<ISafetyConfigurationValidParameter>(),
            ApplicationParameters = applicationParameters,
            CommunicationParameters = communicationParameters,
            ApplicationSignature = DeviceModel.GetParameter<IPositionConfigurationSignatureParameter>(),
            CommunicationSignature = DeviceModel.GetParameter<ISrdo1SignatureParameter>()
        };
        // Setting this property is what lets the base ActivateContent bind the device and
        // subscribe to validation requests.
        SafetySetupWithTraceViewModel = new SafetySetupWithTraceViewModel(_windowManager,
            safetyModuleConfiguration, _clipboard, _crcToolInfo, DeviceModel);
        // Registers the setup view model as this document's component.
        AddDeviceDocComponent(SafetySetupWithTraceViewModel);
    }
}
