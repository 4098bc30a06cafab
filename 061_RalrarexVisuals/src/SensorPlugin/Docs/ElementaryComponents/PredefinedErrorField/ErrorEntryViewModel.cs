/*
 * Builds the display strings for one entry of the device's predefined error field. A matching
 * error description takes precedence for the description and additional information. Otherwise the
 * text comes from the entry's own error code or error class, and the additional information is
 * shown as raw hex.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.PredefinedErrorField;

public class ErrorEntryViewModel
{
    public ErrorEntryViewModel(ErrorEntry errorEntry, IEnumerable<ErrorDescription> errorDescriptions)
    {
        Index = errorEntry.Index;
        // Casts the code value to int and formats it as four uppercase hex digits, so a value of
        // 0x81 becomes "0x0081".
        ErrorCode = $"0x{(int)errorEntry.ErrorCodeValue:X4}";
        // The first description whose code equals this entry's code wins, and the description
        // sequence is enumerated again for each entry.
        var errorDescription = errorDescriptions.FirstOrDefault(e => e.ErrorCode == errorEntry.ErrorCodeValue);
        if (errorDescription is not null)
        {
            ErrorCodeDescription = errorDescription.Description;
            AdditionalInformation = errorDescription.AdditionalInformation;
            ShowDeviceManualHint = false;
            return;
        }
        // Falls back from the specific code's description to its class's description, and then to
        // "None".
        ErrorCodeDescription = errorEntry.ErrorCode != null ? errorEntry.ErrorCode.GetDescription() : errorEntry.ErrorCodeClass?.GetDescription() ?? "None";
        AdditionalInformation = $"0x{(int)errorEntry.AdditionalInformation:X4}";
        // The manual hint is raised only when the entry has no specific error code.
        ShowDeviceManualHint = errorEntry.ErrorCode is null;
    }

    public int Index { get; }

    public string ErrorCode { get; }

    public string ErrorCodeDescription { get; }

    public string AdditionalInformation { get; }

    public bool ShowDeviceManualHint { get; }
}
