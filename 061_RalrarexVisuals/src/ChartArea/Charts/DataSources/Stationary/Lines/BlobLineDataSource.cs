/*
 * Periodically reads a binary blob from an IBlobData source, converts the bytes to points with a
 * caller-supplied function that also receives the source's endianness flag, and raises DataChanged
 * with the result. A Timer created with 1000 drives the reads once StartRefreshTrigger is called,
 * and TriggerUpdateAsync can also be called directly. After Dispose, starting or stopping only
 * logs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Timer = Ralrarex.Common.Utils.Timer;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class BlobLineDataSource : IStationaryDataSource
{
    private readonly IBlobData _blobData;
    private readonly Func<byte[], bool, IEnumerable<Point>> _bytesToPointYValuesConversionFunc;
    private readonly ITimer _refreshTrigger;

    private bool _isDisposed;
    private bool _canTriggerUpdate = true;
    private static readonly ILogger Logger = Common.Logging.Logger<BlobLineDataSource>.Create();

    public BlobLineDataSource(IBlobData blobData, Func<byte[], bool, IEnumerable<Point>> bytesToPointYValuesConversionFunc)
    {
        _blobData = blobData;
        _bytesToPointYValuesConversionFunc = bytesToPointYValuesConversionFunc;
            
        _refreshTrigger = new Timer(1000);
        _refreshTrigger.Elapsed += RefreshTriggerOnElapsed;
    }

    public event DataAddedHandler DataChanged;

    public void StartRefreshTrigger()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to start trigger for disposed object.");
            return;
        }
        _refreshTrigger.Start();
    }

    public void StopRefreshTrigger()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to stop trigger for disposed object.");
            return;
        }
        _refreshTrigger.Stop();
    }

    public void Dispose()
    {
        _isDisposed = true;
        _refreshTrigger.Stop();
        _refreshTrigger.Elapsed -= RefreshTriggerOnElapsed;
        _refreshTrigger.Dispose();
    }

    /// <summary>
    /// While a read is in progress, further calls return at once without reading; the flag is reset
    /// in finally so a failed read does not block later ones.
    /// </summary>
    public async Task TriggerUpdateAsync()
    {
        if (!_canTriggerUpdate)
        {
            return;
        }

        _canTriggerUpdate = false;
        try
        {
            await ReadBlobAsync();
        }
        finally
        {
            _canTriggerUpdate = true;
        }
    }

    /// <summary>
    /// Detaching the handler while awaiting keeps further ticks from re-entering this method; any
    /// failure is only logged at debug level, and the handler is re-attached afterwards.
    /// </summary>
    private async void RefreshTriggerOnElapsed(object sender, ElapsedEventArgs e)
    {
        try
        {
            _refreshTrigger.Elapsed -= RefreshTriggerOnElapsed;
            await TriggerUpdateAsync();
        }
        catch (Exception ex)
        {
            Logger.Debug($"Reading the data block failed: {ex}");
        }
        finally
        {
            _refreshTrigger.Elapsed += RefreshTriggerOnElapsed;
        }
    }

    private async Task ReadBlobAsync()
    {
        var blobBytes = await _blobData.ReadBlobAsync();

        // Exceptions from the read or the conversion reach whoever called TriggerUpdateAsync.
        DataChanged?.Invoke(this, _bytesToPointYValuesConversionFunc(blobBytes, _blobData.IsLittleEndian));
    }
}
