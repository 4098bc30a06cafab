/*
 * Holds a caller's choices for an update run as plain flags; every flag starts false, and the
 * constructor sets the baud-rate flag explicitly.
 */
using System.ComponentModel.DataAnnotations;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

public class UpdateOptions
{
    public bool UseDefaultBaudrate { get; set; }
    public bool IgnoreProductIdCheck { get; set; }
    public bool IgnoreConditions { get; set; } 
    public bool SkipApplication { get; set; }
    public UpdateOptions()
    {
        UseDefaultBaudrate = false;
    }
}
