namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels
{
    using Ralrarex.Common.Notifications;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Parameters;
    using System.Windows.Controls;
    
    /// <summary>
    /// Interaction logic for SscInformationView.xaml
    /// </summary>
    public partial class SscInformationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SscInformationView"/> class.
        /// </summary>
        public SscInformationView()
        {
            // Loads the markup from SscInformationView.xaml, which builds the empty Grid. Until
            // this call the control has no content, so any code added to this constructor that
            // touches the view's elements must come after it.
            InitializeComponent();
        }
    }

    /// <summary>
    /// The standstill information view model.
    /// </summary>
    /// <param name="deviceModel">
    /// The device model.
    /// </param>
    /// <param name="notificationService">
    /// The notification service.
    /// </param>
    public class StandstillInformationViewModel(IDeviceModel deviceModel, INotificationService notificationService)
        : SingleParameterInformationViewModel(deviceModel, notificationService)
    {
        /// <inheritdoc />
        public override string Title => "Standstill";

        /// <inheritdoc />
        public override string InputTitle => "Creep Window";

        /// <inheritdoc />
        protected override void SetupParameters(IDeviceModel deviceModel) =>
            _upperLimitParameter = deviceModel.GetParameter<IStandstillPositionWindowParameter>();
    }

}
