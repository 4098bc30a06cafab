/*
 * Builds the local user interface settings panel for an O200 device model, and it is shown only
 * next to local user interface documents. When initialized it adds a teach-mode section and a
 * qTeach section, each only if the device model has that parameter attached, and attaches a help
 * tip key to each. The green and yellow LED parameters share one "LED settings" section, created
 * by whichever of them is found first. A device with neither gets no LED section, and one with
 * both gets a single section with two rows.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane
{
    public class LocalUserInterfaceGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Used only to attach help tip keys to the sections built in
        /// InitializeDeviceGroupComponents.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public LocalUserInterfaceGroupViewModel( IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator ) : base( deviceModelManager )
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.LocalUserInterface;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
        {
            return doc is LocalUserInterfaceDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Each optional parameter is checked with IsParameterAttached before GetParameter, so
            // models without it just lose the section instead of getting an empty one.
            if ( DeviceModel.IsParameterAttached<LocalTeachModeParameter>() )
            {
                //add local teach mode param
                var localTeachModeSection = AddSection( new DeviceGroupSectionViewModel( "Local teach mode" ) );
                localTeachModeSection.AddComponent( new DeviceGroupTextAndComboBoxViewModel( "Local teach mode", DeviceModel.GetParameter<LocalTeachModeParameter>() ) );
                // The help tip key goes on the section as a whole, not on the combo box row inside
                // it.
                _helpTipServiceAllocator.Assign( localTeachModeSection, "O200.LocalTeachMode" );
            }

            if ( DeviceModel.IsParameterAttached<IQTeachTimeOutParameter>() )
            {
                //add qteach parameter
                var qTeachSection = AddSection( new DeviceGroupSectionViewModel( "qTeach settings" ) );
                qTeachSection.AddComponent( new DeviceGroupTextAndTextBoxViewModel( DeviceModel.GetParameter<IQTeachTimeOutParameter>() ) );
                _helpTipServiceAllocator.Assign( qTeachSection, "O200.QTeachSettings" );
            }

            //add LED settings
            DeviceGroupSectionViewModel ledSection = null;
            if ( DeviceModel.IsParameterAttached<IGreenLedModeParameter>() )
            {
                var ledGreen = DeviceModel.GetParameter<IGreenLedModeParameter>();
                ledSection = AddSection( new DeviceGroupSectionViewModel( "LED settings" ) );
                ledSection.AddComponent( new DeviceGroupTextAndComboBoxViewModel( "Green LED", ledGreen ) );
            }
            if ( DeviceModel.IsParameterAttached<IYellowLedModeParameter>() )
            {
                var ledYellow = DeviceModel.GetParameter<IYellowLedModeParameter>();
                // Only true when the green LED parameter was absent. Otherwise the yellow row
                // joins the green one's section, so "LED settings" never appears twice.
                if ( ledSection == null )
                {
                    ledSection = AddSection( new DeviceGroupSectionViewModel( "LED settings" ) );
                }

                ledSection.AddComponent( new DeviceGroupTextAndComboBoxViewModel( "Yellow LED", ledYellow ) );
            }
        }
    }
}
