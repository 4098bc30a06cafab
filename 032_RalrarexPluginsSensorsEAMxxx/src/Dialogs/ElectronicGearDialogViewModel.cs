using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Dialogs;

/// <summary>
/// Tells that the electronic gear's values take effect after a reset of the device, and resets it:
/// the parameters are stored first (where the device stores them on command), so they survive the
/// reset.
/// </summary>
public class ElectronicGearDialogViewModel(INmtService nmtService, IDeviceStorageHandler storageHandler) : Screen
{
    public string Text => "The electronic gear's values take effect after the device is reset. Store the parameters and reset the device now?";

    public bool CanResetDevice => nmtService != null;

    public async Task ResetDevice()
    {
        if (storageHandler?.AllParameters is { SavesOnCommand: true } allParameters)
        {
            await allParameters.Store();
        }

        nmtService.ResetNode();
        await TryCloseAsync(true);
    }
}
