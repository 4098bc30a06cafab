/*
 * Supplies a left-pane group view model for diagnosis that works on GIMxxx device models through
 * its base class. It appears only beside diagnosis documents and adds no components of its own.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.GIMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Groups.LeftPane
{
    /// <summary>
    /// Provides a group viewmodel for the diagnosis controls.
    /// </summary>
    public class DiagnosisGroupViewModel : DeviceGroupBaseViewModel<GIMxxxDeviceModelBase>
    {
        public DiagnosisGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Diagnosis;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so the document's type alone decides. Any
            // DiagnosisDocViewModel or subclass matches.
            return doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
        }
    }
}
