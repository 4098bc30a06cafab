/*
 * Serves as the shared base for the switch safety documents. It remembers the CanOpenDevice of the
 * current item. While the document is active, it ties a derived class's
 * SafetySetupWithTraceViewModel to that device and listens for signature validation requests. When
 * a request arrives and the setup validates, SRDOs numbered 1 to 3 receive COB-IDs from the device
 * model, and every SRDO has its configuration reapplied. Derived classes must create the setup
 * view model in InitializeDeviceDocComponents for any of this to happen.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs.SafetyConfiguration.SubDocs.Switch.SubDocs;

public class SafetyDocViewModelBase : DeviceDocBaseViewModel<IEAMxxxDeviceModelBase>
{
    /// <summary>
    /// Protected so derived documents can hand it to the setup view model they build.
    /// </summary>
    protected readonly IClipboard _clipboard;
    private readonly ISafetyConfigurationEventDistributor _safetyConfigurationEventDistributor;
    private CanOpenDevice _canOpenDevice;
    private SafetySetupWithTraceViewModel _safetySetupWithTraceViewModel;

    protected SafetySetupWithTraceViewModel SafetySetupWithTraceViewModel 
    {
        get => _safetySetupWithTraceViewModel;
        set => Set(ref _safetySetupWithTraceViewModel, value);
    }

    public SafetyDocViewModelBase(IDeviceModelManager deviceModelManager, IClipboard clipboard,
        ISafetyConfigurationEventDistributor safetyConfigurationEventDistributor)
        : base(deviceModelManager)
    {
        _clipboard = clipboard;
        _safetyConfigurationEventDistributor = safetyConfigurationEventDistributor;
    }

    public override void UpdateCurrentItem(IItemModelContainer? item)
    {
        // Only a CanOpenDevice different from the stored one replaces it; null or non-device items
        // keep the last device. The base class runs afterwards either way.
        var canOpenDevice = item?.ItemModel as CanOpenDevice;
        if (canOpenDevice is not null && _canOpenDevice != canOpenDevice)
        {
            _canOpenDevice = canOpenDevice;
        }

        base.UpdateCurrentItem(item);
    }

    protected override void ActivateContent()
    {
        // Without a setup view model, no device is assigned and no handler is attached.
        if (SafetySetupWithTraceViewModel is not null)
        {
            SafetySetupWithTraceViewModel.AssignDevice(_canOpenDevice);
            SafetySetupWithTraceViewModel.Activate();
            // Each activation attaches one handler and DeactivateContent removes one, so
            // activation and deactivation are expected in pairs.
            _safetyConfigurationEventDistributor.SignatureValidationRequested += SafetyConfigurationEventDistributor_OnSignatureValidationRequested;
        }

        base.ActivateContent();
    }

    protected override void DeactivateContent()
    {
        SafetySetupWithTraceViewModel?.Deactivate();
        // The handler is removed even when no setup view model exists.
        _safetyConfigurationEventDistributor.SignatureValidationRequested -= SafetyConfigurationEventDistributor_OnSignatureValidationRequested;
        base.DeactivateContent();
    }

    /// <summary>
    /// Empty by default; derived documents override it to build and register the setup view model.
    /// </summary>
    protected override void InitializeDeviceDocComponents() { }

    private void SafetyConfigurationEventDistributor_OnSignatureValidationRequested(object? sender, EventArgs e)
    {
        // AsyncContext.Run blocks the event-raising thread until validation and the SRDO update
        // both finish, running continuations on that thread.
        AsyncContext.Run(ValidateAndUpdateConfiguration);
    }

    private async Task ValidateAndUpdateConfiguration()
    {
        var valid = await _safetySetupWithTraceViewModel.ValidateConfiguration();
        // An invalid configuration ends here and leaves every SRDO untouched.
        if (!valid) return;

        foreach (var srdo in _canOpenDevice.SrdoService.Srdos)
        {
            // SRDO numbers other than 1, 2 and 3 keep their existing COB-IDs but still reach
            // UpdateConfiguration below.
            switch (srdo.SrdoNumber)
            {
                case 1:
                    SetCobIds<ISrdo1CobId1Parameter, ISrdo1CobId2Parameter>(srdo);
                    break;
                case 2:
                    SetCobIds<ISrdo2CobId1Parameter, ISrdo2CobId2Parameter>(srdo);
                    break;
                case 3:
                    SetCobIds<ISrdo3CobId1Parameter, ISrdo3CobId2Parameter>(srdo);
                    break;
            }

            // Reapplies the configuration object that was just edited in place.
            srdo.UpdateConfiguration(srdo.Configuration);
        }
    }

    private void SetCobIds<TCobId1, TCobId2>(SrdoHandler srdo)
        where TCobId1 : ILongParameter
        where TCobId2 : ILongParameter
    {
        // The explicit cast narrows each parameter value to uint before it is stored in the SRDO
        // configuration.
        srdo.Configuration.CobId1 = (uint) DeviceModel.GetParameter<TCobId1>().Value;
        srdo.Configuration.CobId2 = (uint) DeviceModel.GetParameter<TCobId2>().Value;
    }
}
