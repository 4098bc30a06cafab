/*
 * Writes the trace of a raw CAN or CANopen trace document to a file the user picks, either as CSV
 * with a chosen delimiter or as ASCII. TraceExporter is assigned from outside, and its setter also
 * re-raises CanExport. Export and ExportAsc both go through StartExport. StartExport checks the
 * exporter, asks for a path and writes through a StreamWriter. Any failure is shown in a dialog
 * and logged.
 */
using System;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Tracing;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public class TraceExportGroupViewModel : GroupContentViewModelBase, ITraceExportGroup
    {
        private static readonly ILogger Logger = Common.Logging.Logger<TraceExportGroupViewModel>.Create();
        private readonly IWindowManager _windowManager;
        private ITraceExporter _traceExporter;

        /// <summary>
        /// ";" is first, so the constructor makes it the default delimiter.
        /// </summary>
        public List<string> Delimiters { get; } = new List<string> {";", ","};

        public TraceExportGroupViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            SelectedDelimiter = Delimiters.First();
        }

        public override int SortingIndex => 8;

        public override string DisplayName => "Export";

        /// <summary>
        /// False when no exporter is set, as well as when the exporter itself cannot export.
        /// </summary>
        public bool CanExport => TraceExporter is {CanExport: true};

        public ITraceExporter TraceExporter
        {
            get => _traceExporter;
            set
            {
                Set(ref _traceExporter, value);
                // CanExport is derived from TraceExporter, so it has to be notified by hand
                // whenever the exporter changes.
                NotifyOfPropertyChange("CanExport");
            }
        }

        public string SelectedDelimiter { get; set; }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is RawCanDocViewModel || doc is CanOpenTraceDocViewModel;
        }

        public async Task Export()
        {
            await StartExport("*.csv", "CSV file (*.csv)|*.csv");
        }

        public async Task ExportAsc()
        {
            await StartExport("*.asc", "ASCII file (*.asc)|*.asc");
        }

        private async Task StartExport(string defaultExt, string filter)
        {
            // Repeats the CanExport check, because the method can be reached without the UI guard.
            if (TraceExporter == null || !TraceExporter.CanExport) return;

            var fileSystemDialog = new FileSystemDialog(null);
            // If the user cancels the dialog, nothing is written.
            if (!fileSystemDialog.OpenSelectOrCreateFile(defaultExt, filter, TraceExporter.SuggestedFileName)) return;
            try
            {
                // The writer is created inside try, so an error opening the file is also reported.
                // The using declaration disposes it after the export is awaited, even when the
                // export throws.
                using var textWriter = new StreamWriter(fileSystemDialog.Result);
                // The format is chosen by the extension string; only the exact "*.csv" gives CSV
                // output.
                if (defaultExt.Equals("*.csv"))
                    await TraceExporter.ExportAsync(textWriter, SelectedDelimiter);
                else
                    await TraceExporter.ExportAsyncAsc(textWriter);
            }
            catch (Exception exception)
            {
                // The user sees the exception message first; the full exception is logged once the
                // dialog call completes.
                var dialog = new DialogViewModel("Error during export",
                    $"Could not export trace to file:\n{exception.Message}");
                await _windowManager.ShowDialogAsync(dialog);
                Logger.Error(exception, "Error during export.");
            }
        }
    }
}
