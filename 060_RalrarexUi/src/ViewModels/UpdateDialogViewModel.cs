/*
 * Dialog screen announcing an available update, showing its version and offering install and skip
 * buttons. InstallUpdate is never set in this class and stays false unless other code sets it.
 */
using System.Collections.Generic;

using Ralrarex.Common.Services.Update;
using Ralrarex.Visuals.Dialogs;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels {
	public class UpdateDialogViewModel : Screen, IHaveOwnDialogButtons {
		private readonly UpdateInfo _updateInfo;

		public List<DialogButtonDefinition> DialogButtonDefinitions { get; } = new List<DialogButtonDefinition>();

		public UpdateDialogViewModel(UpdateInfo updateInfo) {
			_updateInfo = updateInfo;
			DisplayName = "Lorsavo Sensor Suite update available";

			// The text is built once here and does not follow later changes to the update info.
			UpdateInfoText = "Version " + _updateInfo.Version;

			DialogButtonDefinitions.Add(new DialogButtonDefinition("Install update", null, true, null, false));
			DialogButtonDefinitions.Add(new DialogButtonDefinition("Skip update", null, false, null, false));
		}

		public string UpdateInfoText { get; set; }

		public bool InstallUpdate { get; set; }
	}
}
