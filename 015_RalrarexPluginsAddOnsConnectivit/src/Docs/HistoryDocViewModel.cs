using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	/// <remarks>
	/// This class is associated with the <see cref="HistoryInfoPage"/>.
	/// </remarks>
	public class HistoryDocViewModel : EmptyDocViewModel
	{
		/// <summary>
		/// Only the history page gets this empty document.
		/// </summary>
		public override bool IsAssociatedWithItem(IAssociableItem item) =>
			item is HistoryInfoPage;
	}
}
