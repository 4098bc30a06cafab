using System;
using ElvaRo.SignalProcessing;
using ElvaRo.WinForms.SigTools;
using ElvaRo.WinForms.ChartControl;

namespace ElvaRo.WinForms.SignalProcessing
{
    /// <summary>
    /// Contract for waveform parts that can be duplicated and that report their own changes.
    /// </summary>
    public interface IWaveFormComponent
    {
        Guid Id { get; set; }

        event ChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns a separate component of the same kind; what it shares with the source depends on
        /// the implementation.
        /// </summary>
        IWaveFormComponent CreateCopy();
    }

    public delegate void ChangedEventHandler(object sender, EventArgs args);

    /// <summary>
    /// A source feeds connected targets through the three events and tracks them per target object.
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Connects target to this source.
        /// </summary>
        /// <param name="target">Target to connect.</param>
        /// <returns>True if connection successful.</returns>
        bool Connect(object target, DataGeneratedEventHandler dataGenerated, StartedEventHandler started, StoppedEventHandler stopped);

        /// <summary>
        /// Disconnects target from this source.
        /// </summary>
        /// <param name="target">Target to disconnect.</param>
        /// <returns>True if disconnect successful.</returns>
        bool Disconnect(object target);

        /// <summary>
        /// Raised each time the source produces a block of data.
        /// </summary>
        event DataGeneratedEventHandler DataGenerated;

        event StartedEventHandler Started;

        event StoppedEventHandler Stopped;
    }

    public delegate void DataGeneratedEventHandler(DataGeneratedEventArgs args);
    public delegate void StartedEventHandler(StartedEventArgs args);
    /// <summary>
    /// Carries no arguments, so a handler cannot tell which source stopped.
    /// </summary>
    public delegate void StoppedEventHandler();

}
