/*
 * Holds the run-level values that the HTML report shows in its overview table, namely file name,
 * hash, times and the overall result colour; each property simply stores its value without checks.
 */
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport;

public class Summary
{
    #region Fills

    private string _firmwareUpdateContainerFileName;
    private string _firmwareUpdateContainerHash;
    private ServiceLayerSettings _serviceLayerSettings;
    private bool _totalResult;
    private DateTime _startTime;
    private DateTime _endTime;
    #endregion

    #region Properties

    public string ContainerFileName
    {
        get => _firmwareUpdateContainerFileName;
        set => _firmwareUpdateContainerFileName = value; 
    }

    public string ContainerHash
    {
        get => _firmwareUpdateContainerHash;
        set => _firmwareUpdateContainerHash = value; 
    }
    public ServiceLayerSettings ServiceLayerSettings
    {
        get => _serviceLayerSettings;
        set => _serviceLayerSettings = value; 
    }


    public bool TotalResult
    {
        get => _totalResult;
        set => _totalResult = value; 
    }

    public DateTime StartTime
    {
        get => _startTime;
        set => _startTime = value; 
    }

    public DateTime EndTime
    {
        get => _endTime;
        set => _endTime = value; 
    }

    /// <summary>
    /// Duration is computed as the absolute difference, so start 10:00:00 and end 10:01:30 gives
    /// 00:01:30 in either order; any value assigned is discarded.
    /// </summary>
    public TimeSpan Duration
    {
        get => EndTime.Subtract(StartTime).Duration();
        set {}
    }


    #endregion
}
