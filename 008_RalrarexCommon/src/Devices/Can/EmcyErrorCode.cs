using System.ComponentModel;

namespace Ralrarex.Common.Devices.Can
{
    /// <summary>
    /// Emergency Error codes according to CiA 301
    /// </summary>
    /// <remarks>
    /// https://www.can-cia.org/can-knowledge/canopen/emergency-service/#Emergency%20Error%20codes
    /// </remarks>
    public enum EmcyErrorCode : ushort
    {
        /// <summary>
        /// All kinds of Error Emergency Reset or No Error message
        /// </summary>
        [Description("Error reset or no error")]
        ErrorResetOrNoErrorGeneric = 0x0000,

        /// <summary>
        /// All kinds of Error Emergency error codes, generic error, or unknown error
        /// </summary>
        [Description("Generic error")]
        GenericError = 0x1000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 2, current - generic error
        /// </summary>
        [Description("Current – generic error")]
        CurrentGeneric = 0x2000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 21, current, CANopen device input side - generic (device internal error)
        /// </summary>
        [Description("Current, CANopen device input side – generic")]
        CurrentDeviceInputSideGeneric = 0x2100,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 22, current inside the CANopen device - generic (internal error)
        /// </summary>
        [Description("Current inside the CANopen device – generic")]
        CurrentInsideDeviceGeneric = 0x2200,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 23, current, CANopen device output side - generic (digital and analog outputs)
        /// </summary>
        [Description("Current, CANopen device output side – generic")]
        CurrentDeviceOutputSideGeneric = 0x2300,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 3, voltage - generic error
        /// </summary>
        [Description("Voltage – generic error")]
        VoltageGeneric = 0x3000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 31, mains voltage - generic
        /// </summary>
        [Description("Mains voltage – generic")]
        VoltageMainsGeneric = 0x3100,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 32, voltage inside the CANopen device - generic (internal errors)
        /// </summary>
        [Description("Voltage inside the CANopen device – generic")]
        VoltageInsideDeviceGeneric = 0x3200,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 33, output voltage - generic
        /// </summary>
        [Description("Output voltage – generic")]
        VoltageOutputGeneric = 0x3300,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 4, temperature - generic error
        /// </summary>
        [Description("Temperature – generic error")]
        TemperatureGeneric = 0x4000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 41, ambient temperature - generic (using devices to measure the ambient temperature in industrial applications with -55 °C to +125 °C)
        /// </summary>
        [Description("Ambient temperature – generic")]
        TemperatureAmbientGeneric = 0x4100,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 42, device temperature - generic (internal device temperature)
        /// </summary>
        [Description("Device temperature – generic")]
        TemperatureDeviceGeneric = 0x4200,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 5, CANopen device hardware - generic error
        /// </summary>
        [Description("CANopen device hardware – generic error")]
        DeviceHardwareGeneric = 0x5000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 6, CANopen device software - generic error
        /// </summary>
        [Description("CANopen device software – generic error")]
        DeviceSoftwareGeneric = 0x6000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 6, CANopen device software internal - generic (internal software error)
        /// </summary>
        [Description("Internal software – generic")]
        DeviceSoftwareInternalGeneric = 0x6100,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 6, CANopen device software - user software - generic (user-defined algorithms of the application program)
        /// </summary>
        [Description("User software – generic")]
        DeviceSoftwareUserGeneric = 0x6200,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 6, CANopen device software - data set - generic (EEPROM write access)
        /// </summary>
        [Description("Data set – generic")]
        DeviceSoftwareDataSetGeneric = 0x6300,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 7, additional modules - generic error
        /// </summary>
        [Description("Additional modules – generic error")]
        AdditionalModulesGeneric = 0x7000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 8, monitoring - generic error
        /// </summary>
        [Description("Monitoring – generic error")]
        MonitoringGeneric = 0x8000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 81, communication - generic
        /// </summary>
        [Description("Communication – generic")]
        MonitoringCommunicationGeneric = 0x8100,

        /// <summary>
        /// CAN overrun (objects lost)
        /// </summary>
        [Description("CAN overrun (objects lost)")]
        MonitoringCommunicationCanOverrun = 0x8110,

        /// <summary>
        /// CAN in error passive mode
        /// </summary>
        [Description("CAN in error passive mode")]
        MonitoringCommunicationCanInErrorPassiveMode = 0x8120,

        /// <summary>
        /// Life guard error or heartbeat error
        /// </summary>
        [Description("Life guard error or heartbeat error")]
        MonitoringCommunicationLifeGuardOrHeartbeatError = 0x8130,

        /// <summary>
        /// Recovered from bus off
        /// </summary>
        [Description("Recovered from bus off")]
        MonitoringCommunicationRecoveredFromBusOff = 0x8140,

        /// <summary>
        /// CAN-ID collision
        /// </summary>
        [Description("CAN-ID collision")]
        MonitoringCommunicationCanIdCollision = 0x8150,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with 82, protocol error - generic
        /// </summary>
        [Description("Protocol error - generic")]
        MonitoringProtocolErrorGeneric = 0x8200,

        /// <summary>
        /// PDO not processed due to lengh error
        /// </summary>
        [Description("PDO not processed due to length error")]
        MonitoringProtocolErrorPdoNotProcessedDueToLengthError = 0x8210,

        /// <summary>
        /// PDO length exceeded
        /// </summary>
        [Description("PDO length exceeded")]
        MonitoringProtocolErrorPdoLengthExceeded = 0x8220,

        /// <summary>
        /// DAM MPDO not processed, destination object not available
        /// </summary>
        [Description("DAM MPDO not processed, destination object not available")]
        MonitoringProtocolErrorDamMpdoNotProcessed = 0x8230,

        /// <summary>
        /// Unexpected SYNC data length
        /// </summary>
        [Description("Unexpected SYNC data length")]
        MonitoringProtocolErrorUnexpectedSyncDataLength = 0x8240,

        /// <summary>
        /// RPDO timeout
        /// </summary>
        [Description("RPDO timeout")]
        MonitoringProtocolErrorRPdoTimeout = 0x8250,

        /// <summary>
        /// External error - generic error
        /// </summary>
        [Description("External error – generic error")]
        ExternalErrorGeneric = 0x9000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with f, additional functions - generic error
        /// </summary>
        [Description("Additional functions – generic error")]
        AdditionalFunctionsGeneric = 0xF000,

        /// <summary>
        /// All kinds of Error Emergency error codes beginning with ff, device specific - generic error
        /// </summary>
        [Description("Device specific – generic error")]
        DeviceSpecificGeneric = 0xFF00
    }
}
