// Stand-in for the transport layer inside a Lorsavo device: joins the segments of a request
// (0x0N single frame, 0x1L LL first frame, 0x2S consecutive frame) and answers flow control 0x30;
// hands the request to the UdsServer and sends the answer, segmented to the link's MTU, the
// consecutive frames only after the program's flow control.
namespace LorsavoDevice;

public class TransportServer
{
    private readonly UdsServer _server;
    private readonly Action<ushort, byte[]> _send;
    private readonly Queue<byte[]> _pending = new();
    private List<byte> _request;
    private int _requestLength;

    public TransportServer(UdsServer server, Action<ushort, byte[]> send)
    {
        _server = server;
        _send = send;
    }

    public void Receive(ushort source, byte[] data, int mtu)
    {
        switch (data[0] >> 4)
        {
            case 0:
                int length = data[0] & 0x0F;
                Answer(source, length == 0 ? data.Skip(2).Take(data[1]).ToArray() : data.Skip(1).Take(length).ToArray(), mtu);
                break;
            case 1:
                _requestLength = ((data[0] & 0x0F) << 8) | data[1];
                _request = data.Skip(2).Take(_requestLength).ToList();
                _send(source, new byte[] { 0x30, 0x00, 0x00 });
                break;
            case 2:
                _request.AddRange(data.Skip(1).Take(_requestLength - _request.Count));
                if (_request.Count == _requestLength) Answer(source, _request.ToArray(), mtu);
                break;
            case 3:
                while (_pending.Count > 0) _send(source, _pending.Dequeue());
                break;
        }
    }

    private void Answer(ushort host, byte[] request, int mtu)
    {
        var response = _server.Handle(request);
        if (response.Length <= 7)
        {
            _send(host, new[] { (byte)response.Length }.Concat(response).ToArray());
            return;
        }
        if (response.Length <= mtu - 2)
        {
            _send(host, new byte[] { 0x00, (byte)response.Length }.Concat(response).ToArray());
            return;
        }
        _send(host, new[] { (byte)(0x10 | (response.Length >> 8)), (byte)response.Length }.Concat(response.Take(mtu - 2)).ToArray());
        byte sequence = 1;
        for (int offset = mtu - 2; offset < response.Length; offset += mtu - 1, sequence = (byte)((sequence + 1) & 0x0F))
            _pending.Enqueue(new[] { (byte)(0x20 | sequence) }.Concat(response.Skip(offset).Take(mtu - 1)).ToArray());
    }
}
