/*
 * Picks a WPF data template from the item's runtime view-model type. PDO configurator view models
 * get PdoConfiguratorTemplate and SRDO view models get SrdoTemplate. Anything else, including
 * null, gets DefaultTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.UserControls.CanOpen;

namespace Ralrarex.Plugins.AddOns.Connectivity
{
	public class CanOpenTableMenuTemplateSelector : DataTemplateSelector
	{
		public DataTemplate DefaultTemplate { get; set; }
		public DataTemplate PdoConfiguratorTemplate { get; set; }
		public DataTemplate SrdoTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			return item switch
			{
				PdoConfiguratorViewModel => PdoConfiguratorTemplate,
				CanOpenSrdoViewModel => SrdoTemplate,
				_ => DefaultTemplate
			};
		}
	}
}
