/*
 * Popup screen wrapping one IoddVariableInfoViewModel, built once from the given entry and never
 * replaced.
 */
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
	public class IoddVariableInfoPopupViewModel : Screen
	{
		public IoddVariableInfoPopupViewModel(IHaveDataItem entry)
		{
			this.InfoViewModel = new IoddVariableInfoViewModel(entry);
		}

		public IoddVariableInfoViewModel InfoViewModel { get; }
	}
}
