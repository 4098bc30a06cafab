/*
 * Collects the data of one update run while it happens. It holds target readouts, a summary and a
 * two-level list of steps, and keeps two cursors: the open step and the open sub-step. BeginStep
 * and BeginSubStep create a step and add it at their level, and the matching End call stamps the
 * result and end time and clears that cursor. Message and LogCommunication append to the innermost
 * open step. Calls must nest: BeginSubStep with no open step throws NullReferenceException because
 * it adds to the current step's list.
 */
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport;

public class Report
{
    #region Fields

    private UpdateStep _currentUpdateStep;
    private UpdateStep _currentSubUpdateStep;
    private Dictionary<string, TargetInfo> _targetInfos;
    private Summary _summary;
    private List<UpdateStep> _updateSteps;
    #endregion
    
    public Report()
    {
        TargetInfos = new Dictionary<string, TargetInfo>();
        Summary = new Summary();
        UpdateSteps = new List<UpdateStep>();
    }

    #region Properties

    public Dictionary<string, TargetInfo> TargetInfos
    {
        get => _targetInfos;
        set => _targetInfos = value; 
    }


    public Summary Summary
    {
        get => _summary;
        set => _summary = value;
    }


    public List<UpdateStep> UpdateSteps
    {
        get => _updateSteps;
        set => _updateSteps = value;
    }
    #endregion
    public UpdateStep BeginStep(string title)
    {
        _currentUpdateStep = new UpdateStep();
        UpdateSteps.Add(_currentUpdateStep);
        _currentUpdateStep.StartTime = DateTime.Now;
        _currentUpdateStep.Title = title;
        return _currentUpdateStep;
    }
    
    public UpdateStep BeginSubStep(string title)
    {
        _currentSubUpdateStep = new UpdateStep();
        _currentUpdateStep.UpdateSteps.Add(_currentSubUpdateStep);
        _currentSubUpdateStep.StartTime = DateTime.Now;
        _currentSubUpdateStep.Title = title;
        return _currentSubUpdateStep;
    }
    
    public void EndSubStep(Result result,string message =null, Exception e = null)
    {
        _currentSubUpdateStep.Result = result;
        _currentSubUpdateStep.EndTime = DateTime.Now;
        _currentSubUpdateStep.ResultMessage = message;
        _currentSubUpdateStep.Exception = e;
        _currentSubUpdateStep = null;
    }
    
    /// <summary>
    /// This clears only the step cursor, so a sub-step left open keeps receiving messages and log
    /// entries until EndSubStep is called.
    /// </summary>
    public void EndStep(Result result,string message =null, Exception e = null)
    {
        _currentUpdateStep.Result = result;
        _currentUpdateStep.EndTime = DateTime.Now;
        _currentUpdateStep.ResultMessage = message;
        _currentUpdateStep.Exception = e;
        _currentUpdateStep = null;
    }


    /// <summary>
    /// Routing order: the open sub-step first, then the open step; with neither open, the message
    /// is dropped silently.
    /// </summary>
    public void Message(string message)
    {
        if (_currentSubUpdateStep != null)
        {
            _currentSubUpdateStep.Messages.Add(message);
            return;
        } 
        
        if (_currentUpdateStep == null)
        {
            return;
        }

        _currentUpdateStep.Messages.Add(message);
    }

    /// <summary>
    /// Entries are converted with ToLogEntry and routed exactly like Message, including being
    /// dropped when no step is open.
    /// </summary>
    public void LogCommunication(LogEntry logEntry)
    {
        if (_currentSubUpdateStep != null)
        {
            _currentSubUpdateStep.CommunicationLog.Add(logEntry.ToLogEntry());
            return;
        } 
        
        if (_currentUpdateStep == null)
        {
            return;
        }

        _currentUpdateStep.CommunicationLog.Add(logEntry.ToLogEntry());
    }
}
