/*
 * Builds the safe-speed page of the switch safety document. The constructor keeps the window
 * manager and CRC tool info and sets the tab title. InitializeDeviceDocComponents reads the SRDO2
 * communication parameters, the validity flags and both signatures from the device model, packs
 * them into one SafetyModuleConfiguration and hands it to a SafetySetupWithTraceViewModel, which
 * becomes the page's only component. The application parameter list is left empty, so the speed's
 * application side is shown by its signature alone.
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

/// <summary>
/// Page for the SRDO2 communication settings, which send the safe speed, shown as the second tab
/// of the switch safety document (between position and acceleration). The speed has no
/// application parameters of its own, only their signature.
/// </summary>
public sealed class SafetySpeedDocViewModel : SafetyDocViewModelBase
{
    /// <summary>
    /// Held only until InitializeDeviceDocComponents builds the setup view model, since the base
    /// constructor does not take these two services.
    /// </summary>
    private readonly IWindowManager _windowManager;
    private readonly ICrcToolInfo _crcToolInfo;

    public SafetySpeedDocViewModel(
        IWindowManager windowManager, IDeviceModelManager deviceModelManager,
        IClipboard clipboard, ICrcToolInfo crcToolInfo,
        ISafetyConfigurationEventDistributor safetyConfigurationEventDistributor) : base(deviceModelManager, clipboard, safetyConfigurationEventDistributor)
    {
        _windowManager = windowManager;
        _crcToolInfo = crcToolInfo;
        DisplayName = DocTitles.Speed;
    }

    public override int SortingIndex => 1;

    /// <summary>
    /// The page belongs only to the switch safety tabbed document; every other item gets false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is SwitchSafetyTabbedDocViewModel;

    protected override void InitializeDeviceDocComponents()
    {
        // Fetched once and used twice, as the first communication parameter and as the
        // configuration's information direction, so both refer to the same parameter object.
        var srdo2InformationDirectionParameter = DeviceModel.GetParameter<ISrdo2InformationDirectionParameter>();
        var communicationParameters = new List<INumericParameter>
        {
            srdo2InformationDirectionParameter,
            DeviceModel.GetParameter<ISrdo2RefreshTimeParameter>(),
            DeviceModel.GetParameter<ISrdo2ValidationTimeParameter>(),
            DeviceModel.GetParameter<ISrdo2CobId1Parameter>(),
            DeviceModel.GetParameter<ISrdo2CobId2Parameter>()
        };

        // The titles and texts are fixed strings, and the SRDO2 object number appears only in the
        // communication title.
        var safetyModuleConfiguration = new SafetyModuleConfiguration
        {
            ApplicationTitle = "Speed Parameter",
            CommunicationTitle = "SRDO2 Configuration - 1302h",
            ConfigurationText = "SRDO2 Configuration",
            InformationDirectionParameter = srdo2InformationDirectionParameter,
            ApplicationValidParameter = DeviceModel.GetParameter<ISafetyApplicationValidParameter>(),
            ConfigurationValidParameter = DeviceModel.GetParameter<ISafetyConfigurationValidParameter>(),
            ApplicationParameters = new List<INumericParameter>(),
            CommunicationParameters = communicationParameters,
            ApplicationSignature = DeviceModel.GetParameter<ISpeedConfigurationSignatureParameter>(),
            CommunicationSignature = DeviceModel.GetParameter<ISrdo2SignatureParameter>()
        };
        // The clipboard comes from the base class. The view model is stored in the inherited
        // property before it is added as a component, so the property and the shown component are
        // the same object.
        SafetySetupWithTraceViewModel = new SafetySetupWithTraceViewModel(_windowManager,
            safetyModuleConfiguration, _clipboard, _crcToolInfo, DeviceModel);
        AddDeviceDocComponent(SafetySetupWithTraceViewModel);
    }
}
