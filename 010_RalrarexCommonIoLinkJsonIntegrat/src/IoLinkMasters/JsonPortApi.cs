using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Nito.AsyncEx;

namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public class JsonPortApi : PortApiBase, ISupportEvents, ICanConfigurePortMode, ICustomPortName
{
    protected readonly ISupportJsonPortApi _master;

    /// <summary>
    ///     Creates a new instance of <see cref="JsonPortApi" />.
    /// </summary>
    /// <param name="master">MasterApi (JSON master device).</param>
    /// <param name="portIndex">Port index of the port.</param>
    /// <param name="portMode">Port mode of the port.</param>
    public JsonPortApi(ISupportJsonPortApi master, int portIndex, PortMode portMode)
    {
        _master = master;
        PortIndex = portIndex;
        // Polling for every port starts at a rate of 100.
        _master.EnableProcessDataPolling(portIndex, 100);
        
        // This overload does not raise PortModeChanged, so no subscriber sees the mode set during
        // construction.
        SetPortMode(portMode);
    }

    /// <summary>
    ///     Fires when an event occurs at the device.
    /// </summary>
    public event EventHandler<EventOccuredEventArgs>? EventsOccured;

    /// <summary>
    ///     Fires when port mode changed after setting portmode.
    /// </summary>
    public event EventHandler? PortModeChanged;

    /// <summary>
    ///     Gets the port index of the master.
    /// </summary>
    public override int PortIndex { get; }

    /// <summary>
    ///     Gets the operational state of the port.
    /// </summary>
    public override OperationalState OperationalState
    {
        // The state always comes from the master's image and the setter ignores anything written
        // to it.
        get => _master.GetOperationalState(PortIndex);
        protected set
        {
        }
    }

    /// <summary>
    /// Gets the Custom Port Name, there can be no custom port name
    /// </summary>
    public virtual string PortName { get; }

    public async Task SetPortModeConfiguration(PortModeConfiguration portModeConfiguration)
    {
        await _master.SetPortModeConfiguration(PortIndex, portModeConfiguration);
        // The local mode changes only after the master has accepted the write. This overload
        // raises PortModeChanged on every call, even if the mode is the same.
        SetPortMode(portModeConfiguration);
    }

    public async Task SetPortConfiguration(PortConfiguration portConfiguration)
    {
        await _master.SetPortConfiguration(PortIndex, portConfiguration);
        SetPortMode(portConfiguration.PortMode);
    }

    public PortConfiguration GetPortConfiguration()
    {
        return _master.GetPortConfiguration(PortIndex);
    }

    public void UpdatePortMode(PortMode portMode)
    {
        // PortModeChanged is raised only when the polled mode differs from the current Mode.
        if (MapPortMode(portMode) != Mode)
        {
            SetPortMode(portMode);
            PortModeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public IEnumerable<Event> GetEvents()
    {
        return _master.GetEvents(PortIndex);
    }

    /// <summary>
    /// Maps the Port Mode to a readable one from configuration
    /// </summary>
    /// <param name="portMode">The Port Mode grabbed from the configuration</param>
    /// <returns>a readable Port Mode</returns>
    public Mode MapPortMode(PortMode portMode)
    {
        return portMode switch
        {
            PortMode.Disabled => Mode.Deactivated,
            PortMode.DigitalIn => Mode.SioInput,
            PortMode.DigitalOut => Mode.SioOutput,
            PortMode.IoLink => Mode.IoLink,
            PortMode.IoLinkManual => Mode.IoLinkManual,
            _ => Mode.Deactivated
        };
    }

    /// <summary>
    ///     Gets process data in values as raw bytes.
    /// </summary>
    public override Ralrarex.Common.Devices.IoLink.ProcessData GetProcessDataIn()
    {
        var (rawData, valid) = _master.GetProcessDataIn(PortIndex);
        // The input is cut to PdiByteCount bytes; a shorter array stays as it is.
        return new Ralrarex.Common.Devices.IoLink.ProcessData(rawData.Take(PdiByteCount).ToArray(), valid);
    }

    /// <summary>
    ///     Gets process data out values as raw bytes.
    /// </summary>
    public override Ralrarex.Common.Devices.IoLink.ProcessData GetProcessDataOut()
    {
        var rawData = _master.GetProcessDataOut(PortIndex);
        return new Ralrarex.Common.Devices.IoLink.ProcessData(rawData?.Take(PdoByteCount)
            .ToArray(), true);
    }

    /// <summary>
    ///     Sets process data out values as raw bytes.
    /// </summary>
    public override void SetProcessDataOut(byte[] data)
    {
        try
        {
            // Blocks on the async write, so these catch blocks see every exception it raises.
            AsyncContext.Run(() => _master.SetProcessData(PortIndex, data));
        }
        catch (IoLinkMasterUnauthorizedException e)
        {
            Logger.Error(e.Message);
        }
        catch (Exception e)
        {
            throw CreateException(e, nameof(SetProcessDataOut));
        }
    }

    /// <summary>
    ///     Reads a parameter (e.g. ISDU) value.
    /// </summary>
    /// <param name="index">Parameter index.</param>
    /// <param name="subIndex">Parameter sub index.</param>
    /// <param name="size">Parameter size.</param>
    public override byte[] ReadParameter(int index, int subIndex, int size)
    {
        try
        {
            // Blocks on the async read; the size argument is not used.
            return AsyncContext.Run(() => _master.ReadParameter(PortIndex, index, subIndex));
        }
        catch (Exception e)
        {
            throw CreateException(e, nameof(ReadParameter));
        }
    }

    /// <summary>
    ///     Writes a parameter (e.g. ISDU) value.
    /// </summary>
    /// <param name="index">Parameter index.</param>
    /// <param name="subIndex">Parameter sub index.</param>
    /// <param name="value">Parameter value.</param>
    public override void WriteParameter(int index, int subIndex, byte[] value)
    {
        try
        {
            AsyncContext.Run(() => _master.WriteParameter(PortIndex, index, subIndex, value));
        }
        catch (IoLinkMasterUnauthorizedException)
        {
            throw CommunicationErrorHandler.CreateHttpUnauthorizedException();
        }
        catch (Exception e)
        {
            throw CreateException(e, nameof(WriteParameter));
        }
    }

    public void EventOccured(Event @event)
    {
        EventsOccured?.Invoke(this, new EventOccuredEventArgs(@event));
    }

    /// <summary>
    /// Places the device in the operational state
    /// </summary>
    /// <param name="deviceInfo">DeviceInfo provided from the IODD File</param>
    protected override void SetDeviceOperational(DeviceInfo deviceInfo)
    {
        var portConfiguration = GetPortConfiguration();
        SetPortMode(portConfiguration.PortMode);
    }

    /// <summary>
    /// Creates a readable exceptionpart based on the information returned from the API
    /// </summary>
    /// <param name="ex">Exception</param>
    /// <param name="methodName">Name of the calling method</param>
    /// <returns>A readable exception</returns>
    private Exception CreateException(Exception ex, string methodName)
    {
        // Priority order: the IO-Link error code first, then the inner exception, then the
        // master's own code and text.
        if (ex is NSwagGenerated.Generated.ApiException<NSwagGenerated.Generated.ErrorObject> exception)
        {
            if (exception.Result.IolinkError != null)
            {
                return CommunicationErrorHandler.CreateException(exception.Result.IolinkError.Code);
            }

            if (exception.InnerException != null)
            {
                return CommunicationErrorHandler.CreateExceptionForMethod(methodName, exception.InnerException);
            }

            return new IoLinkMasterCommunicationException(exception.Result.Code, exception.Result.Text);
        }

        if (ex.InnerException != null)
        {
            return CommunicationErrorHandler.CreateExceptionForMethod(methodName, ex.InnerException);
        }

        // Exception does not contain an inner exception
        return CommunicationErrorHandler.CreateExceptionForMethod(methodName, ex.Message);
    }


    /// <summary>
    /// Sets the PortMode for the current Mode
    /// </summary>
    /// <param name="portMode"></param>
    private void SetPortMode(PortMode portMode)
    {
        switch (portMode)
        {
            // Modes not listed leave Mode unchanged.
            case PortMode.Disabled:
                Mode = Mode.Deactivated;
                break;
            case PortMode.DigitalIn:
                Mode = Mode.SioInput;
                break;
            case PortMode.DigitalOut:
                Mode = Mode.SioOutput;
                break;
            case PortMode.IoLink:
                Mode = Mode.IoLink;
                break;
            case PortMode.IoLinkManual:
                Mode = Mode.IoLinkManual;
                break;
        }
    }
    
    /// <summary>
    /// Sets the PortMode for the current Mode
    /// </summary>
    /// <param name="portModeConfiguration"></param>
    private void SetPortMode(PortModeConfiguration portModeConfiguration)
    {
        switch (portModeConfiguration)
        {
            case PortModeConfiguration.Deactivated:
                Mode = Mode.Deactivated;
                break;
            case PortModeConfiguration.IoLinkManual:
                Mode = Mode.IoLinkManual;
                break;
            case PortModeConfiguration.IoLinkDigitalInput:
                Mode = Mode.SioInput;
                break;
            case PortModeConfiguration.IoLinkDigitalOutput:
                Mode = Mode.SioOutput;
                break;
            case PortModeConfiguration.IoLinkAutostart:
                Mode = Mode.IoLink;
                break;
        }

        PortModeChanged?.Invoke(this, EventArgs.Empty);
    }
}
