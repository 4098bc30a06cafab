namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

/// <summary>
/// Checks one kind of package condition, named by Type, against the connected device.
/// </summary>
public interface IConditionValidator
{
    string Type { get; }
    bool Validate(object arg);
}
