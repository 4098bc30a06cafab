/*
 * Adapts an ISerialPort to ICommunicationInterface. A baud change sets BaudRate, and Reset closes
 * then reopens the port. The port's removal event is re-raised as CommunicationInterfaceRemoved,
 * with this object as sender.
 */
using Lorsavo.Common.IO.SerialPorts;

namespace Lorsavo.Sdl.SdlClientLibrary.Hardware.SerialPort;

public class SerialPortCommunicationInterface : ICommunicationInterface
{
    private ISerialPort _serialPort;

    public SerialPortCommunicationInterface(ISerialPort serialPort)
    {
        _serialPort = serialPort;
        _serialPort.SerialPortRemoved += _serialPort_SerialPortRemoved;
    }

    public event EventHandler<CommunicationInterfaceRemovedEventArgs> CommunicationInterfaceRemoved;

    public void ChangeBaudrate(int baudrate)
    {
        _serialPort.BaudRate = baudrate;
    }

    public void Reset()
    {
        _serialPort.Close();
        _serialPort.Open();
    }

    public void Dispose()
    {
        // Unsubscribes before closing so no removal event is raised afterwards. Nulling the field
        // makes a second Dispose do nothing.
        if (_serialPort != null)
        {
            _serialPort.SerialPortRemoved -= _serialPort_SerialPortRemoved;
            _serialPort.Close();
            _serialPort = null;
        }
    }

    private void _serialPort_SerialPortRemoved(object sender, SerialPortRemovedEventArgs e)
    {
        CommunicationInterfaceRemoved?.Invoke(this, new CommunicationInterfaceRemovedEventArgs());
    }
}
