/*
 * Declares what a multi-adapter client offers: identity strings, the communication mode with
 * settings for each interface, enabling communication and power, supply readings and measurements,
 * error state and events, debug mode and reset. MultiAdapterClient implements it and its Create
 * methods return it, so callers can work against this interface alone. In that implementation,
 * Dispose passes on to the service layer.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public interface IMultiAdapterClient : IDisposable
{
    string ReadProductName();
    string ReadSoftwareVersion();
    string ReadSerialNumber();
    string ReadUniqueIdentifier();
    void SetCommunicationMode(CommunicationMode communicationMode);
    CommunicationMode GetCommunicationMode();
    /// <summary>
    /// When the last argument is omitted, the idle current reference is written as low (0).
    /// </summary>
    void ConfigureFlex(bool rxInvert, bool txInvert, FlexTxAmplitude txAmplitude,
        byte rxThreshold, FlexGndPin gndPin, ushort transientPeriodMs, ushort rxSuppressionUs,
        bool idleCurrentRefHigh = false);
    void SetFlexSupply(ushort txIdleMv);
    void ConfigureSingleWire(SingleWireOutputPin outputPin, SingleWirePullResistor pullResistor,
        bool invertCommunicationLine);
    void ConfigureRS485(bool rxInvert, bool txInvert);
    void ConfigureSerialPort(UartBaudrate baudrate, UartParity parity, UartStopbits stopbits);
    void EnableCommunication();
    void DisableCommunication();
    void EnablePowerSupply();
    void DisablePowerSupply();
    /// <summary>
    /// MultiAdapterClient accepts 0 to 65535 mV and throws ArgumentException outside that range.
    /// </summary>
    void SetPowerSupplyLevel(int voltageInMv);
    /// <summary>
    /// MultiAdapterClient requires delay 0 to 99 and gapCount 0 to 63, and it writes the gap count
    /// only when delay is above zero.
    /// </summary>
    void ConfigureInterByteGap(int delay, int gapCount);
    int GetPowerSupplyLevel();
    int GetPowerSupplyOutputVoltage();
    int GetSensorSupplyVoltage();
    int GetUsbVoltage();
    int GetSensorCurrent();
    int GetProductConfig();
    int GetInterByteDelay();
    int GetInterByteGapCount();
    Error GetErrorState();
    void ResetErrorState();
    ErrorEvent GetErrorEvent();
    void EnableDebugMode();
    void DisableDebugMode();
    bool IsDebugModeEnabled();
    /// <summary>
    /// Starts a device routine; it does not clear any state in the client object.
    /// </summary>
    void Reset();
}
