using ElvaRo.WinForms.SigTools;
using ElvaRo.WinForms.SignalProcessing;
using ElvaRo.SignalProcessing;

namespace ElvaRo.WinForms.SignalProcessing
{
    public delegate void EndOfFileEventHandler();
    public delegate void MarkerReadEventHandler(MarkerReadEventArgs args);
    /// <summary>
    /// Ok means generation succeeded; any other failure is reported as UnknownError.
    /// </summary>
    public enum DataGeneratedStatus { Ok, UnknownError }

    /// <summary>
    /// File data source interface provides events for the end of file and marker read events. Also defines connect method with those events.
    /// </summary>
    public interface IFileDataSource : IDataSource
    {
        /// <summary>
        /// Extends the base Connect so a target also receives end-of-file and marker notifications.
        /// </summary>
        bool Connect(object target, DataGeneratedEventHandler dataGenerated, StartedEventHandler started, StoppedEventHandler stopped, EndOfFileEventHandler endOfFile, MarkerReadEventHandler markerRead);

        event EndOfFileEventHandler EndOfFile;
        event MarkerReadEventHandler MarkerRead;

    }

}
