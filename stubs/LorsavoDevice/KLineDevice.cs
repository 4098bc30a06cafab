// Stand-in for a Lorsavo device on a K-Line: messages are [format][target][source][length][data]
// [sum of all bytes before it, modulo 256]; format 0x80 is physical addressing, 0x40 | high bits
// of the length is the extended form for more than 255 data bytes. Requests for this device's
// address go to its UdsServer.
namespace LorsavoDevice;

public class KLineDevice : SerialLine
{
    private readonly List<byte> _line = new();
    private readonly byte _address;

    public KLineDevice(byte address, UdsServer server = null)
    {
        _address = address;
        Server = server ?? new UdsServer();
    }

    public UdsServer Server { get; }

    protected override void OnReceived(byte[] bytes)
    {
        _line.AddRange(bytes);
        while (_line.Count >= 4 && _line.Count >= 5 + _line[3])
        {
            int length = _line[3];
            var message = _line.Take(5 + length).ToArray();
            _line.RemoveRange(0, 5 + length);
            if (message[^1] != (byte)message.Take(message.Length - 1).Sum(b => b) || message[1] != _address)
                continue;
            var response = Server.Handle(message.Skip(4).Take(length).ToArray());
            var answer = new List<byte>
            {
                response.Length > 255 ? (byte)(0x40 | (response.Length >> 8)) : (byte)0x80,
                message[2], _address, (byte)response.Length
            };
            answer.AddRange(response);
            answer.Add((byte)answer.Sum(b => b));
            Send(answer.ToArray());
        }
    }
}
