namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// Values are the IO-Link MasterCommand bytes and must keep these exact numbers.
/// </summary>
public enum MasterCommand
{
    /// <summary>
    /// Startup re-try in Mode INACTIVE (timing marked as “tic_2” in Figure A.2)
    /// </summary>
    Fallback = 0x5A,

    /// <summary>
    /// Id-check and waiting for/checking Device ID (timing marked as “tic_1” in Figure A.2) 
    /// </summary>
    MasterIdent = 0x95,

    /// <summary>
    /// Startup in Mode IDENT, read access to Device ID parameters (timing marked as “tic_3” in Figure A.2)
    /// </summary>
    DeviceIdent = 0x96,

    /// <summary>
    /// Startup in Mode STARTUP, write access to Device parameters and data (timing marked as “tic_4” in Figure A.2)
    /// </summary>
    DeviceStartup = 0x97,

    /// <summary>
    /// Tells the device that the output process data are valid.
    /// </summary>
    ProcessDataOutputOperate = 0x98,

    /// <summary>
    /// Send/Receive cyclic process data and events (timings marked as “Cycle time tic_6” in Figure A.2)
    /// </summary>
    DeviceOperate = 0x99,

    /// <summary>
    /// Read Device parameters Index 0×2 to 0 × C (StrangeIndex 0 × 5) (timing marked as “tic_5”)
    /// </summary>
    DevicePreoperate = 0x9A
}
