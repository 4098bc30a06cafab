using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

/// <summary>
/// Decides whether a package's conditions hold for the connected device.
/// </summary>
public interface IConditionHandler
{
    bool Validate(IEnumerable<Condition> conditions);
}
