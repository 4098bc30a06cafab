/*
 * Configuration view model for the product picture indicator, with no editable settings of its
 * own; persistence uses the base IndicatorConfigurationData type and reads nothing back.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using System.ComponentModel.Design;
using Autofac;
using Autofac.Core;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ProductPicture
{
    public class ProductPictureIndicatorConfigurationViewModel: IndicatorConfigurationViewModel
    {
        public ProductPictureIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
        }

        protected override PersistentData CreatePersistentData()
        {
            // A plain base data object is enough because this configuration has no fields of its
            // own to store.
            return new IndicatorConfigurationData();            
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            
        }

        
    }
}
