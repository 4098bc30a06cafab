/*
 * Left-pane group of text boxes for the SSC 2 analog output scaling, limits and error current,
 * shown with both SSC 2 documents. The group watches the SSC 2 output logic parameter. It
 * restricts device access whenever the device's actual output state is anything other than Analog,
 * re-checking on each activation and on each change of that parameter. Initialization must run
 * before activation, because the check reads the parameter stored during initialization.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs.SSC.SubDocs;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC.SubDocs;
using Ralrarex.Plugins.Sensors.Pxxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.LeftPane
{
    public class Ssc2AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
    {
        /// <summary>
        /// Holds the ISsc2OutputLogicParameter, subscribed in InitializeDeviceGroupComponents and
        /// unsubscribed in Dispose.
        /// </summary>
        private ISsc2OutputLogicParameter _ssc1OutputLogicParameter;

        public Ssc2AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager,
                                              IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // Registers this group under its help tip key so help content can be found for it.
            helpTipServiceAllocator.Assign(this, "Pxxx.AnalogOutput");
        }

        public override string DisplayName => GroupTitles.AnalogOutput;
        public override int SortingIndex => 8;

        public override void Dispose()
        {
            // Null when initialization never ran, in which case there is nothing to detach.
            if (_ssc1OutputLogicParameter != null)
            {
                _ssc1OutputLogicParameter.ValueChanged -= Ssc1OutputLogicParameterOnValueChanged;
            }

            base.Dispose();
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Shown only beside the SSC 2 monitoring and SSC 2 parametrization documents.
            return doc is Ssc2MonitoringDocViewModel ||
                   doc is Ssc2ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            _ssc1OutputLogicParameter = DeviceModel.GetParameter<ISsc2OutputLogicParameter>();
            // The subscription keeps the restriction in step when the output logic changes after
            // activation.
            _ssc1OutputLogicParameter.ValueChanged += Ssc1OutputLogicParameterOnValueChanged;

            // Text boxes appear in the order they are added: scale value at 4 mA, scale value at 2
            // mA, lower limit, upper limit, then error current.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputScaleValueAt4MaParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputScaleValueAt2MaParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputLowerLimitParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputUpperLimitParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IErrorCurrentParameter>()));
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Re-evaluated on each activation, so the group reflects the device state at the
            // moment it is shown.
            SetGroupAccessRestriction();

            return base.OnActivateAsync(cancellationToken);
        }

        private void Ssc1OutputLogicParameterOnValueChanged(object sender,
                                                            ValueChangedEventArgs<object> e)
        {
            SetGroupAccessRestriction();
        }

        private void SetGroupAccessRestriction()
        {
            // Reads the actual device state, not a pending value. For example, a flag equal to
            // Analog gives false and leaves the fields editable, while any other state gives true
            // and locks them.
            RestrictDeviceAccess((SscOutputSettingsParameterBase.States)_ssc1OutputLogicParameter.ActualDeviceState.Flag != SscOutputSettingsParameterBase.States.Analog);
        }
    }
}
