/*
 * Wraps another deferred parameter change handler and passes most calls straight through, adding a
 * status handshake when pending changes touch linearisation table points. Before such a write, it
 * limits the inner FlexParameterValueChangeHandler's whitelist to the
 * LinTableUpdateStatusParameter and sets that parameter to 1. After the write, whether or not it
 * succeeded, it sets the parameter to 2. CollectionChanged events from the inner handler are
 * raised again with this wrapper as sender, and Dispose removes that subscription.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using System.Collections.Specialized;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH;

public class PfmhLinearisationTableChangeHandlerWrapper : IDeferredParameterValueChangeHandler
{
    private static readonly ILogger Logger = Logger<PfmhLinearisationTableChangeHandlerWrapper>.Create();
    private readonly PfmhDeviceModel _deviceModel;
    private readonly IDeferredParameterValueChangeHandler _flexParameterValueChangeHandler;

    public PfmhLinearisationTableChangeHandlerWrapper(IDeferredParameterValueChangeHandler flexParameterValueChangeHandler,
        PfmhDeviceModel deviceModel)
    {
        _flexParameterValueChangeHandler = flexParameterValueChangeHandler;
        _deviceModel = deviceModel;
        // This subscription is removed only in Dispose; until then the inner handler keeps a
        // reference to this wrapper.
        _flexParameterValueChangeHandler.CollectionChanged += OnFlexParameterValueChangeHandlerOnCollectionChanged;
    }

    public event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

    public IEnumerable<ISensorVariable> PendingChanges => _flexParameterValueChangeHandler.PendingChanges;

    public void HandleChangedValue(IDeviceParameter parameter, ISensorVariable variable)
    {
        _flexParameterValueChangeHandler.HandleChangedValue(parameter, variable);
    }

    public Task WritePendingChanges(StringProgress progress)
    {
        // The handshake and the write run on a thread-pool task, so the returned task completes
        // when both are done.
        return Task.Run(() => WritePendingChangesWithStatus(progress));
    }

    public Task RevertPendingChanges()
    {
        return _flexParameterValueChangeHandler.RevertPendingChanges();
    }

    public void Dispose()
    {
        _flexParameterValueChangeHandler.CollectionChanged -= OnFlexParameterValueChangeHandlerOnCollectionChanged;
    }

    private async Task WritePendingChangesWithStatus(StringProgress progress)
    {
        const long statusReady = 1;
        const long statusFinished = 2;

        // Any pending variable whose Id contains "Point" counts as a table change. The flag is
        // computed once, before the try block, so the finally block tests the same value.
        var linTableUpdateStatusNecessary = PendingChanges.Any(x => x.Id.Contains("Point"));
        try
        {
            if (linTableUpdateStatusNecessary)
            {
                // When the inner handler is of another type, the method returns without writing,
                // but the finally block still sets the status to 2.
                if (_flexParameterValueChangeHandler is not FlexParameterValueChangeHandler
                    flexParameterValueChangeHandler) return;

                flexParameterValueChangeHandler.PendingChangesParametersWhiteList = new List<IDeviceParameter>
                {
                    _deviceModel.GetParameter<LinTableUpdateStatusParameter>()
                };

                // The ready status is set only after the whitelist has been replaced.
                _deviceModel.GetParameter<LinTableUpdateStatusParameter>().Value = statusReady;
            }

            await _flexParameterValueChangeHandler.WritePendingChanges(progress);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error writing pending changes in PfmhLinearisationTableChangeHandlerWrapper");
            // The bare throw keeps the original stack trace, and the exception faults the task
            // returned by WritePendingChanges.
            throw;
        }
        finally
        {
            if (linTableUpdateStatusNecessary)
            {
                var parameter = _deviceModel.GetParameter<LinTableUpdateStatusParameter>();
                if (parameter != null)
                    parameter.Value = statusFinished;
            }
        }
    }

    private void OnFlexParameterValueChangeHandlerOnCollectionChanged(object s, NotifyCollectionChangedEventArgs e)
    {
        // Only the sender changes; the inner handler's event arguments are passed on unchanged.
        CollectionChanged?.Invoke(this, e);
    }
}
