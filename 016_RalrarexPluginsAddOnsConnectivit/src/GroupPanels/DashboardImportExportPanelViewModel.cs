/*
 * View model behind dashboard import and export. Import lets the user pick a file, reads it as
 * JSON, deserializes it into dashboard data and hands that to the current repository. Export saves
 * the repository, serializes its current dashboard and writes it to a file the user chooses. Both
 * actions need a current repository, which the base class sets in NotifyOfDeviceChange. Failures
 * while reading, parsing or writing are logged and reported in a dialog instead of being thrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System.Windows.Forms;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public sealed class DashboardImportExportPanelViewModel : DashboardPanelViewModelBase
    {
        static readonly ILogger Logger = Common.Logging.Logger<DashboardImportExportPanelViewModel>.Create();

        /// <summary>
        /// Import and Export share this key, so each dialog opens at the path stored by whichever
        /// action ran last.
        /// </summary>
        const string LastUsedPathKey = "Dashboard.ImportExport";

        readonly ILastUsedPathsService _lastUsedPathsService;

        public DashboardImportExportPanelViewModel(IDashboardManager dashboardManager,
                                                   IWindowManager windowManager,
                                                   ILastUsedPathsService lastUsedPathsService) :
            base(dashboardManager, windowManager)
        {
            _lastUsedPathsService = lastUsedPathsService;
        }

        public async Task Import()
        {
            // Calling either action before a repository is assigned throws instead of showing a
            // dialog.
            if (CurrentRepository == null)
            {
                throw new ArgumentNullException(nameof(CurrentRepository));
            }

            var fsDialog = new Visuals.Dialogs.FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedPathKey));
            // The filter offers .dashboard files first, with all files as a fallback. Cancelling
            // ends Import with nothing changed.
            if (fsDialog.OpenSelectFile(false, "Dashboard file|*.dashboard|All files (*.*)|*.*"))
            {
                // The screen may have been deactivated while the dialog was open. In that case the
                // choice is dropped, and the path is not stored either.
                if (!IsActive)
                {
                    return;
                }

                _lastUsedPathsService.SetPath(LastUsedPathKey, fsDialog.Result);

                try
                {
                    using (var stream = File.OpenText(fsDialog.Result))
                    {
                        var json = await stream.ReadToEndAsync();
                        var data = PersistentData.DeserializeObject<DashboardData>(json);
                        // A false result means the data does not fit the current device. That case
                        // becomes a notice to the user, not an exception.
                        if (!CurrentRepository.ImportDashboard(data))
                        {
                            var importFailedDialog = new DialogViewModel("Attention",
                                                                         "The imported dashboard is not compatible to the current device.");
                            await WindowManager.ShowDialogAsync(importFailedDialog);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error importing current dashboard");
                    var errorImportingDialog = new DialogViewModel("Error importing dashboard",
                                                                   "The selected dashboard file could not be imported");
                    await WindowManager.ShowDialogAsync(errorImportingDialog);
                }
            }
        }

        public async Task Export()
        {
            if (CurrentRepository == null)
            {
                throw new ArgumentNullException(nameof(CurrentRepository));
            }

            // The repository is saved before serializing, even if the user later cancels the save
            // dialog.
            DashboardManager.Save(CurrentRepository);

            var json = CurrentRepository.ExportCurrentDashboard();

            // The initial directory comes from the stored path, and the suggested name from the
            // display name. For example, a dashboard named Main is offered as Main.dashboard.
            var sf = new SaveFileDialog();
            sf.InitialDirectory = _lastUsedPathsService.GetPath(LastUsedPathKey);
            sf.Filter = "Dashboard file|*.dashboard";
            sf.DefaultExt = ".dashboard";
            sf.FileName = CurrentRepository.CurrentDashboard.DisplayName + ".dashboard";
            if (sf.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The path is stored before writing, so it is remembered even if the write fails.
            _lastUsedPathsService.SetPath(LastUsedPathKey, sf.FileName);

            try
            {
                // CreateText overwrites any existing file at the chosen path.
                using (var stream = File.CreateText(sf.FileName))
                {
                    await stream.WriteAsync(json);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error exporting current dashboard");
                var errorExportingDialog = new DialogViewModel("Error exporting dashboard",
                                                               "The current dashboard could not be exported");
                await WindowManager.ShowDialogAsync(errorExportingDialog);
            }
        }
    }
}
