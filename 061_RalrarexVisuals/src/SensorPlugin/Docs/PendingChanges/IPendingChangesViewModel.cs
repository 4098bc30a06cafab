/*
 * Shows pending changes with text, visibility and busy state; writes or reverts them
 * asynchronously, gated by Can flags.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

public interface IPendingChangesViewModel : INotifyPropertyChanged, IDisposable {
    string Text { get; }
    bool IsVisible { get; }
    bool IsWorking { get; }
    bool CanWritePendingChanges { get; }
    bool CanRevertPendingChanges { get; }

    Task WritePendingChanges();
    Task RevertPendingChanges();
}
