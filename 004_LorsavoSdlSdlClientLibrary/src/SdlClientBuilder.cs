/*
 * Collects client settings through chained calls and turns them into a layered diagnostic client
 * in Build. Choosing a transport stores a TransportFactory whose CreateTransportLayer delegate
 * runs only inside Build. Because of that, logging flags, auto-reopen, own address and EMTU may be
 * set before or after the transport choice. The serial port, however, is created when
 * WithUartKLine or WithUartTp20 runs, so WithCustomSerialPortImplementation must come first. Build
 * stacks a session layer and a service layer on the transport, each with optional decorators, all
 * sharing one CommunicationLogger.
 */
using System;
using System.IO.Ports;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Datalink;
using Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Hardware;
using Lorsavo.Sdl.SdlClientLibrary.Hardware.SerialPort;
using Lorsavo.Sdl.SdlClientLibrary.Logging.Targets;
using Lorsavo.Sdl.SdlClientLibrary.Network.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Transport;
using Lorsavo.Sdl.SdlClientLibrary.Transport.KLine;
using Lorsavo.Sdl.SdlClientLibrary.Transport.Tp20;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Lorsavo.Common.IO.SerialPorts;

namespace Lorsavo.Sdl.SdlClientLibrary
{
    public partial class SdlClientBuilder
    {
        /// <summary>
        /// Shared by every layer built here; its targets and level come from the logging methods,
        /// and it is disposed when the service layer runs AdditionalDispose.
        /// </summary>
        private readonly CommunicationLogger _logger;
        private Action? _closingStrategy;
        private const ushort DefaultOwnAddress = 0xFE;
        /// <summary>
        /// Null until WithOwnAddress is called; the transport delegates and Build fill in
        /// DefaultOwnAddress, so after Build it always holds a value.
        /// </summary>
        private ushort? _ownAddress;
        /// <summary>
        /// Left null means Build does not touch the session layer's P2 value; set values are
        /// milliseconds.
        /// </summary>
        private uint? _p2ServerMax;
        private uint? _requestTimeoutMs;
        /// <summary>
        /// Unlike the other optional settings this has no guard, so repeated calls simply keep the
        /// last value.
        /// </summary>
        private int? _retryCount;
        /// <summary>
        /// Set by exactly one transport method; a second choice throws, and Build throws when none
        /// was made.
        /// </summary>
        private TransportFactory? _transportFactory;
        private bool _withTesterPresent;

        /// <summary>
        /// Rejects a second transport choice; the CAN factory method runs only later, when Build
        /// invokes the delegate.
        /// </summary>
        public SdlClientBuilder WithCanIxxatV4(int baudrate)
        {
            if (_transportFactory != null)
            {
                LogAndThrowException(new InvalidOperationException("Transport layer already set!"));
            }
            _transportFactory = new TransportFactory
            {
                CreateTransportLayer = () => CanIxxatV4TransportFactory()
            };
            return this;
        }

        /// <summary>
        /// Default port creator; WithCustomSerialPortImplementation replaces it, which only affects
        /// transports chosen afterwards.
        /// </summary>
        private Func<string, int, ISerialPort> _serialPortFactory = (comPort, baudrate) =>
        {
            ISerialPort serialPort = new Lorsavo.Common.IO.SerialPorts.SerialPort(comPort);
            serialPort.BaudRate = baudrate;
            return serialPort;
        };

        public SdlClientBuilder()
        {
            _logger = new CommunicationLogger();
        }

        /// <summary>
        /// Only one call is allowed; calling with no argument stores 0xFE explicitly, and a second
        /// call throws even with the same value.
        /// </summary>
        public SdlClientBuilder WithOwnAddress(ushort ownAddress = DefaultOwnAddress)
        {
            if (_ownAddress.HasValue)
            {
                LogAndThrowException(new InvalidOperationException("OwnAddress already set!"));
            }
            _ownAddress = ownAddress;
            return this;
        }

        /// <summary>
        /// Copied to the session layer's P2ServerMs in Build; a second call throws.
        /// </summary>
        public SdlClientBuilder WithP2ServerMax(uint p2ServerMaxMs)
        {
            if (_p2ServerMax.HasValue)
            {
                LogAndThrowException(new InvalidOperationException("P2ServerMax already set!"));
            }
            _p2ServerMax = p2ServerMaxMs;
            return this;
        }

        public SdlClientBuilder WithRequestTimeout(uint requestTimeoutMs)
        {
            if (_requestTimeoutMs.HasValue)
            {
                LogAndThrowException(new InvalidOperationException("RequestTimeout already set!"));
            }
            _requestTimeoutMs = requestTimeoutMs;
            return this;
        }

        /// <summary>
        /// Repeated calls are harmless; the flag makes Build add TesterPresentDecorator as the
        /// outermost wrapper.
        /// </summary>
        public SdlClientBuilder WithTesterPresent()
        {
            _withTesterPresent = true;
            return this;
        }

        public SdlClientBuilder WithRetryCount(int retryCount)
        {
            _retryCount = retryCount;
            return this;
        }

        /// <summary>
        /// Layers are built inside out, so with full logging and tester present a call passes
        /// TesterPresentDecorator, ServiceLayerLoggingDecorator, ServiceLayer,
        /// SessionLayerLoggingDecorator, SessionLayer and then the transport.
        /// </summary>
        public IServiceLayer Build()
        {
            if (_transportFactory == null)
            {
                LogAndThrowException(new InvalidOperationException(
                    "No transport layer selected, select one of those:" +
                    "- WithUartKLine" +
                    "- WithUartTp20" +
                    "- WithCanIxxatV4"));
            }

            // Runs the deferred transport delegate now; on the UART paths this wraps and, if
            // needed, opens the serial port.
            ISessionLayer sessionLayer = new SessionLayer(_transportFactory.CreateTransportLayer(), _logger);
            if (_p2ServerMax != null)
            {
                sessionLayer.P2ServerMs = _p2ServerMax.Value;
            }
            if (_requestTimeoutMs != null)
            {
                sessionLayer.RequestTimeoutMs = _requestTimeoutMs.Value;
            }
            // Applied before any logging decorator wraps the session layer, because afterwards the
            // type test would no longer match SessionLayer.
            if (_retryCount.HasValue) {
                if (sessionLayer is SessionLayer sl)
                    sl.RetryCount = _retryCount.Value;
            }

            if (_sessionLogging)
            {
                sessionLayer = new SessionLayerLoggingDecorator(sessionLayer, _logger);
            }

            // The UART delegate may already have filled this in; either way the service layer
            // receives 0xFE when no address was set.
            _ownAddress ??= DefaultOwnAddress;
            // Handing over AdditionalDispose lets disposing the service layer also dispose the
            // shared logger.
            IServiceLayer serviceLayer = new ServiceLayer(_ownAddress.Value, sessionLayer, _logger,
                _transportFactory.CommunicationInterface, AdditionalDispose);
            if (_serviceLogging)
            {
                serviceLayer = new ServiceLayerLoggingDecorator(serviceLayer, _logger);
            }
            if (_withTesterPresent)
            {
                serviceLayer = new TesterPresentDecorator(serviceLayer, _logger);
            }

            return serviceLayer;
        }

        private void AdditionalDispose()
        {
            _logger.Dispose();
        }

        public static SdlClientBuilder Create()
        {
            return new SdlClientBuilder();
        }

        #region UART - KLine

        /// <summary>
        /// Default 38400 baud; the port is created and configured now, while its decorators and
        /// opening wait until Build.
        /// </summary>
        public SdlClientBuilder WithUartKLine(string comPort, int baudrate = 38400)
        {
            if (_transportFactory != null)
            {
                LogAndThrowException(new InvalidOperationException("Transport layer already set!"));
            }
            _transportFactory = UartKLineTransportFactory(comPort, baudrate);
            return this;
        }

        /// <summary>
        /// Sets two stop bits, 8 data bits and a 1000 ms read timeout, and sets the baud rate again
        /// after the port creator did.
        /// </summary>
        private TransportFactory UartKLineTransportFactory(string comPort, int baudrate)
        {
            var serialPort = _serialPortFactory(comPort, baudrate);
            serialPort.StopBits = StopBits.Two;
            serialPort.DataBits = 8;
            serialPort.ReadTimeout = 1000;
            serialPort.BaudRate = baudrate;
            // Built on the undecorated port, so this interface does not go through the logging or
            // reconnect decorators added later.
            ICommunicationInterface communicationInterface = new SerialPortCommunicationInterface(serialPort);
            return new TransportFactory
            {
                CreateTransportLayer = () =>
                {
                    // Logging is wrapped first and reconnect second, so the reconnect decorator is
                    // outermost around the logged port.
                    if (_physicalLogging)
                    {
                        serialPort = new SerialPortLoggingDecorator(serialPort, _logger);
                    }
                    if (_autoReOpenSerialPort)
                    {
                        serialPort = new SerialPortAutoReconnectDecorator(serialPort, _logger);
                    }
                    // A port that a custom creator returns already open is used as is.
                    if (!serialPort.IsOpen)
                    {
                        serialPort.Open();
                    }

                    _ownAddress ??= DefaultOwnAddress;
                    ITransportLayer transportLayer =
                        new KLineTransportLayer(serialPort, _ownAddress.Value, _logger);
                    // This path reads only the physical and transport logging flags; data link and
                    // network logging have no effect for KLine.
                    if (_transportLogging)
                    {
                        transportLayer = new TransportLayerLoggingDecorator(transportLayer, _logger);
                    }

                    return transportLayer;
                },
                CommunicationInterface = communicationInterface
            };
        }

        #endregion

        #region Logging

        /// <summary>
        /// The logger exists from construction, so targets can be added at any point in the chain.
        /// </summary>
        public SdlClientBuilder AddLoggingTarget(ILoggingTarget loggingTarget)
        {
            _logger.AddTarget(loggingTarget);
            return this;
        }

        public SdlClientBuilder LogToCallback(Action<LogEntry> logCallback)
        {
            var loggingTarget = new CallbackLogger(logCallback);
            _logger.AddTarget(loggingTarget);
            return this;
        }

        public SdlClientBuilder WithLogLevel(LogLevel logLevel)
        {
            _logger.LogLevel = logLevel;
            return this;
        }

        public SdlClientBuilder LogToConsole()
        {
            var loggingTarget = new ConsoleLogger();
            AddLoggingTarget(loggingTarget);
            return this;
        }

        /// <summary>
        /// A null file name is ignored and the builder is returned unchanged.
        /// </summary>
        public SdlClientBuilder LogToFile(string logFilename)
        {
            if (logFilename != null)
            {
                var loggingTarget = new FileLogger
                {
                    LogFileName = logFilename
                };
                AddLoggingTarget(loggingTarget);
            }
            return this;
        }

        /// <summary>
        /// Each flag is just overwritten, so Without calls made afterwards can switch single layers
        /// off again.
        /// </summary>
        public SdlClientBuilder WithFullLogging()
        {
            _physicalLogging = true;
            _dataLinkLogging = true;
            _networkLogging = true;
            _transportLogging = true;
            _sessionLogging = true;
            _serviceLogging = true;
            return this;
        }

        public SdlClientBuilder WithPhysicalLogging()
        {
            _physicalLogging = true;
            return this;
        }
        public SdlClientBuilder WithoutPhysicalLogging()
        {
            _physicalLogging = false;
            return this;
        }

        public SdlClientBuilder WithDataLinkLogging()
        {
            _dataLinkLogging = true;
            return this;
        }
        public SdlClientBuilder WithoutDataLinkLogging()
        {
            _dataLinkLogging = false;
            return this;
        }

        public SdlClientBuilder WithNetworkLogging()
        {
            _networkLogging = true;
            return this;
        }
        public SdlClientBuilder WithoutNetworkLogging()
        {
            _networkLogging = false;
            return this;
        }

        public SdlClientBuilder WithTransportLogging()
        {
            _transportLogging = true;
            return this;
        }
        public SdlClientBuilder WithoutTransportLogging()
        {
            _transportLogging = false;
            return this;
        }

        public SdlClientBuilder WithSessionLogging()
        {
            _sessionLogging = true;
            return this;
        }
        public SdlClientBuilder WithoutSessionLogging()
        {
            _sessionLogging = false;
            return this;
        }

        public SdlClientBuilder WithServiceLogging()
        {
            _serviceLogging = true;
            return this;
        }
        public SdlClientBuilder WithoutServiceLogging()
        {
            _serviceLogging = false;
            return this;
        }

        /// <summary>
        /// Logs on the builder layer before throwing, so configuration errors reach any targets
        /// added so far.
        /// </summary>
        private void LogAndThrowException(Exception exception)
        {
            _logger?.Error(LogLayer.Builder, Direction.Internal, "Exception in client builder", exception);
            throw exception;
        }

        #endregion

        #region UART - Tp20

        /// <summary>
        /// Same eager port creation and single-transport rule as WithUartKLine.
        /// </summary>
        public SdlClientBuilder WithUartTp20(string comPort, int baudrate = 38400)
        {
            if (_transportFactory != null)
            {
                LogAndThrowException(new InvalidOperationException("Transport layer already set!"));
            }
            _transportFactory = UartTp20TransportFactory(comPort, baudrate);
            return this;
        }

        /// <summary>
        /// EMTU given to the network layer when WithEmtu was never called.
        /// </summary>
        private const byte DefaultEmtu = 3;
        private bool _dataLinkLogging;
        private bool _networkLogging;
        private byte? _emtu;
        /// <summary>
        /// Read inside the transport delegate; when set, the port is wrapped in
        /// SerialPortAutoReconnectDecorator.
        /// </summary>
        private bool _autoReOpenSerialPort;
        private bool _physicalLogging;
        private bool _serviceLogging;
        private bool _sessionLogging;
        private bool _transportLogging;

        /// <summary>
        /// Only one call is allowed; the value is read when Build creates the transport.
        /// </summary>
        public SdlClientBuilder WithEmtu(byte emtu)
        {
            if (_emtu.HasValue)
            {
                LogAndThrowException(new InvalidOperationException("EMTU already set!"));
            }
            _emtu = emtu;
            return this;
        }

        public SdlClientBuilder AutoReOpenSerialPort()
        {
            _autoReOpenSerialPort = true;
            return this;
        }

        /// <summary>
        /// The creator is invoked during WithUartKLine or WithUartTp20, so it must be set before
        /// them to take effect.
        /// </summary>
        public SdlClientBuilder WithCustomSerialPortImplementation(Func<string, int, ISerialPort> serialPortFactory)
        {
            _serialPortFactory = serialPortFactory;
            return this;
        }

        private TransportFactory UartTp20TransportFactory(string comPort, int baudrate)
        {
            var serialPort = _serialPortFactory(comPort, baudrate);
            serialPort.StopBits = StopBits.Two;
            serialPort.DataBits = 8;
            serialPort.ReadTimeout = 1000;
            serialPort.BaudRate = baudrate;
            ICommunicationInterface communicationInterface = new SerialPortCommunicationInterface(serialPort);
            return new TransportFactory
            {
                CreateTransportLayer = () =>
                {
                    if (_physicalLogging)
                    {
                        serialPort = new SerialPortLoggingDecorator(serialPort, _logger);
                    }
                    if (_autoReOpenSerialPort)
                    {
                        serialPort = new SerialPortAutoReconnectDecorator(serialPort, _logger);
                    }
                    if (!serialPort.IsOpen)
                    {
                        serialPort.Open();
                    }

                    // Each level is built on the one below and optionally wrapped in its logging
                    // decorator: port, UART data link, network with own address and EMTU, then
                    // SdlTransport.
                    ISdlDataLink dataLink = new UartDataLink(serialPort, _logger);
                    if (_dataLinkLogging)
                    {
                        dataLink = new SdlDataLinkLoggingDecorator(dataLink, _logger);
                    }

                    _ownAddress ??= DefaultOwnAddress;
                    var emtu = _emtu ?? DefaultEmtu;
                    ISdlNetwork network = new SdlUartNetwork(dataLink, _ownAddress.Value, _logger, emtu);
                    if (_networkLogging)
                    {
                        network = new SdlNetworkLoggingDecorator(network, _logger);
                    }

                    ITransportLayer transportLayer = new SdlTransport(network, _logger);
                    if (_transportLogging)
                    {
                        transportLayer = new TransportLayerLoggingDecorator(transportLayer, _logger);
                    }

                    return transportLayer;
                },
                CommunicationInterface = communicationInterface
            };
        }
        #endregion
    }

    /// <summary>
    /// Pairs the deferred transport creator with the communication interface passed to
    /// ServiceLayer; the CAN option sets only the creator.
    /// </summary>
    public class TransportFactory
    {
        public Func<ITransportLayer>? CreateTransportLayer { get; set; }
        public ICommunicationInterface? CommunicationInterface { get; set; }
    }
}
