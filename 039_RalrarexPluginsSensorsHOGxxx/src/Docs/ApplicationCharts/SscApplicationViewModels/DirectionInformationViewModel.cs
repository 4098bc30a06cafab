/*
 * Specialises the single-parameter information view model for direction by supplying fixed display
 * titles and choosing which device parameter it reads. Construction passes the device model and
 * notification service straight to the base class.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels
{
    public class DirectionInformationViewModel : SingleParameterInformationViewModel
    {
        public DirectionInformationViewModel(IDeviceModel deviceModel, 
            INotificationService notificationService)
            : base(deviceModel, notificationService)
        {
        }

        public override string Title => "Direction";
        public override string InputTitle => "Hysteresis";

        protected override void SetupParameters(IDeviceModel deviceModel)
        {
            // The direction hysteresis parameter is stored in the inherited upper-limit field, and
            // no other parameter is set here.
            _upperLimitParameter = deviceModel.GetParameter<IDirectionHysteresisParameter>();
        }
    }
}
