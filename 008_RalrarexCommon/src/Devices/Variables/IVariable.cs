namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// Unknown is first, so a default-initialised state reads as Unknown rather than as synced or
/// changed.
/// </summary>
public enum VariableState
{
    Unknown,
    DefaultValue,
    SyncWithDevice,
    LocallyChanged,
    Error,
    NotSupported,
    /// <summary>
    /// The names the tables give the states.
    /// </summary>
    NoValue = Unknown,
    SyncedToDevice = SyncWithDevice,
    LocalChangePendingWriteToDevice = LocallyChanged,
    Empty = Unknown,
    Default = DefaultValue,
    /// <summary>
    /// A value asked for and not read yet, as the groups that wait for their parameters name it.
    /// </summary>
    Demanded = Unknown,
    /// <summary>
    /// A value changed here that waits to be written to the device, as the linearisation table names it.
    /// </summary>
    PendingConfiguration = LocallyChanged,
    /// <summary>
    /// A value changed here, as the safety parameter block names it.
    /// </summary>
    ValueModified = LocallyChanged,
    /// <summary>
    /// A value read from or written to the device, and one not read yet, as the Flex sensor
    /// plugins name them.
    /// </summary>
    UpdatedSuccessfully = SyncWithDevice,
    ObtainedValue = SyncWithDevice,
    Found = SyncWithDevice,
    Ok = SyncWithDevice,
    NotInitialized = Unknown,
}

/// <summary>
/// Direction of a transfer, seen from the tool towards the device.
/// </summary>
public enum VariableAction
{
    Read,
    Write,
}
