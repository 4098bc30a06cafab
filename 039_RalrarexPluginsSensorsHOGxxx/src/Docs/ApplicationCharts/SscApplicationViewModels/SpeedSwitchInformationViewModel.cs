using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels;

/// <summary>
/// The application information of a switch in one of the speed monitor modes: the monitor's
/// upper limit, as the standstill panel shows its window.
/// </summary>
public class SpeedSwitchInformationViewModel(IDeviceModel deviceModel, Enum speedMonitor, INotificationService notificationService)
    : SingleParameterInformationViewModel(deviceModel, notificationService)
{
    /// <summary>
    /// The speed monitor (HogSscStateParameter.States.Speed1 to Speed3) the panel shows.
    /// </summary>
    public Enum SpeedMonitor => speedMonitor;

    public override string Title => "Speed";

    public override string InputTitle => "Upper limit";

    protected override void SetupParameters(IDeviceModel deviceModel) =>
        _upperLimitParameter = speedMonitor switch
        {
            HogSscStateParameter.States.Speed1 => deviceModel.GetParameter<Speed1UpperLimitParameter>(),
            HogSscStateParameter.States.Speed2 => deviceModel.GetParameter<Speed2UpperLimitParameter>(),
            _ => deviceModel.GetParameter<Speed3UpperLimitParameter>()
        };
}
