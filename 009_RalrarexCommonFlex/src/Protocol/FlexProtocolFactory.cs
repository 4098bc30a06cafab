using System;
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
    /// <summary>
    /// Builds the protocol layers on a serial port. ModBus runs as ModBus RTU. The frames of the
    /// FlexCom, ConfigBus, CPX and Slim data links are not in the sources (only their commands
    /// are), so those data links are refused rather than made up; their application layers are
    /// built on a data link that is handed in.
    /// </summary>
    public class FlexProtocolFactory : IFlexProtocolFactory
    {
        public CommunicationLoggingSettings LoggingSettings { get; } = new();

        public IFlexComDataLink CreateFlexComDataLink(ISerialPort serialPort)
        {
            throw Unknown("FlexCom");
        }

        public IFlexComApplicationLayer CreateFlexComApplicationLayer(IFlexComDataLink dataLink)
        {
            return new FlexComApplicationLayer(dataLink);
        }

        public IModBusDataLinkLayer CreateModBusDataLink(ISerialPort serialPort)
        {
            return new ModBusRtuDataLink(serialPort);
        }

        public IModBusApplicationLayer CreateModBusApplicationLayer(IModBusDataLinkLayer dataLink)
        {
            return new ModBusApplicationLayer(dataLink);
        }

        public IConfigBusDataLink CreateConfigBusDataLink(ISerialPort serialPort)
        {
            throw Unknown("ConfigBus");
        }

        public ICpxProtocol CreateCpxProtocol(ISerialPort serialPort)
        {
            throw Unknown("CPX");
        }

        public ISlimProtocol CreateSlimProtocol(ISerialPort serialPort)
        {
            throw Unknown("Slim");
        }

        public IConfigBusApplicationLayer CreateConfigBusApplicationLayer(IConfigBusDataLink dataLink, int requestGapMilliseconds = 5)
        {
            return new ConfigBusApplicationLayer(dataLink, requestGapMilliseconds);
        }

        private static NotSupportedException Unknown(string protocol)
        {
            return new NotSupportedException($"The {protocol} frame format is not known here.");
        }
    }
}
