/*
 * Builds protocol stacks over a serial port. FlexCom and ModBus take two steps: a data link from
 * the port, then an application layer on that link. ConfigBus makes its data link from the port
 * and builds the application layer on it with a request gap of 5 ms by default. Cpx and Slim come
 * straight from the port. The factory also carries communication logging settings.
 */
using Lorsavo.Common.IO.SerialPorts;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.ConfigBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Flex.Protocol.DataLink.FlexCom;
using Ralrarex.Common.Flex.Protocol.DataLink.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Flex.Protocol
{
    public interface IFlexProtocolFactory: IHaveCommunicationLoggingSettings
    {
        IFlexComDataLink CreateFlexComDataLink(ISerialPort serialPort);
        IFlexComApplicationLayer CreateFlexComApplicationLayer(IFlexComDataLink dataLink);

        IModBusDataLinkLayer CreateModBusDataLink(ISerialPort serialPort);
        IModBusApplicationLayer CreateModBusApplicationLayer(IModBusDataLinkLayer dataLink);

        IConfigBusDataLink CreateConfigBusDataLink(ISerialPort serialPort);

        ICpxProtocol CreateCpxProtocol(ISerialPort serialPort);

        ISlimProtocol CreateSlimProtocol(ISerialPort serialPort);
        IConfigBusApplicationLayer CreateConfigBusApplicationLayer(IConfigBusDataLink dataLink, int requestGapMilliseconds = 5);
    }
}
