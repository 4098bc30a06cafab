/*
 * Save-and-restore parameters document, shown as a tab under the parametrization document. It
 * derives from the plain device document base rather than the tabbed base its parent uses. Its
 * sorting index of 10 places it after the sibling tabs that use index 1.
 */
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs
{
    /// <summary>
    /// This is the only parametrization sub-document here built on DeviceDocBaseViewModel. The
    /// others use TabbedDeviceDocViewModelBase or the local user interface base.
    /// </summary>
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<O200DeviceModelBase>
    {
        #region Construction

        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            // The title comes from DocTitles like the other documents, so it is not a literal
            // string.
            DisplayName = DocTitles.SaveAndRestoreParameters;            
        }
        #endregion
        

        #region Overrides

        //------------------------------------------------------------------------------
        public override int SortingIndex => 10;
        //------------------------------------------------------------------------------
        
        //------------------------------------------------------------------------------
        public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
        //------------------------------------------------------------------------------
        
        //------------------------------------------------------------------------------
        protected override void InitializeDeviceDocComponents()
        {
           
        }
        //------------------------------------------------------------------------------
        #endregion
    }
}
