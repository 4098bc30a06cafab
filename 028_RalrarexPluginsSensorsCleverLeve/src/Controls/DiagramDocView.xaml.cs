/*
 * Lays out a fixed diagram by hand. It sizes and positions the sensor input, two rows of
 * configuration, logic and function blocks, two pins and a status item from the constants below.
 * It then joins the sensor input to both configuration containers with connectors. The second row
 * repeats the first, shifted down by ContainerYDiff. The XAML-generated items must exist before
 * layout runs. The finished diagram is fitted to the page once the control has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using Ralrarex.Visuals.Ex;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls
{
    public partial class DiagramDocView : UserControl
    {
        public DiagramDocView()
        {
            // Creates the named diagram items from XAML, so it has to run before
            // SetControlSizeAndPosition touches them.
            InitializeComponent();
            SetControlSizeAndPosition();
            DiagramControlEx.HideContextMenu(PL20Diagram);
            // Fitting waits for Loaded, so it works on the item positions set above.
            PL20Diagram.Loaded += PL20Diagram_Loaded;
        }

        #region Grid calculation
        private const double PinSize = 10;
        private const double PinTop = 195;
        private const double StatusWidth = 100;
        private const double StatusHeight = 250;
        private const double SensorInputWidth = 120;
        private const double SensorInputHeight = 100;
        private const double ContainerHeight = 300;
        private const double ContainerTop = 50;
        private const double ContainerYDiff = 450;
        private const double ConfigurationWidth = 230;
        private const double FunctionWidth = 140;
        private const double LogicWidth = 167;
        private const double LogicHeight = 40;
        private const double LogicTop = 180;
        private const double ContainerPadding = 50;

        /// <summary>
        /// Columns are computed left to right, each from the previous column's right edge plus
        /// ContainerPadding: switch1Left = 120 + 50 = 170, logicLeft = 170 + 230 + 50 = 450,
        /// functionLeft = 450 + 167 + 50 = 667.
        /// </summary>
        private void SetControlSizeAndPosition()
        {
            SensorInput.Width = SensorInputWidth;
            SensorInput.Height = SensorInputHeight;
            // Centres the input vertically in the gap between the two container rows: 50 + 300 +
            // (450 - 300 - 100) / 2 = 375.
            SensorInput.Position = new Point(0, ContainerTop + ContainerHeight + (ContainerYDiff - ContainerHeight - SensorInputHeight) / 2);

            double switch1Left = SensorInputWidth + 50;
            Switch1Configuration.Width = ConfigurationWidth;
            Switch1Configuration.Height = ContainerHeight;
            Switch1Configuration.Position = new Point(switch1Left, ContainerTop);

            Switch2Configuration.Width = ConfigurationWidth;
            Switch2Configuration.Height = ContainerHeight;
            Switch2Configuration.Position = new Point(switch1Left, ContainerTop + ContainerYDiff);

            double logicLeft = switch1Left + ConfigurationWidth + ContainerPadding;
            Switch1Logic.Width = LogicWidth;
            Switch1Logic.Height = LogicHeight;
            Switch1Logic.Position = new Point(logicLeft, LogicTop);

            Switch2Logic.Width = LogicWidth;
            Switch2Logic.Height = LogicHeight;
            Switch2Logic.Position = new Point(logicLeft, LogicTop + ContainerYDiff);

            double functionLeft = logicLeft + LogicWidth + ContainerPadding;
            Switch1Function.Width = FunctionWidth;
            Switch1Function.Height = ContainerHeight;
            Switch1Function.Position = new Point(functionLeft, ContainerTop);

            Switch2Function.Width = FunctionWidth;
            Switch2Function.Height = ContainerHeight;
            Switch2Function.Position = new Point(functionLeft, ContainerTop + ContainerYDiff);

            // Pins sit a further 80 beyond the padding: 667 + 140 + 50 + 80 = 937.
            double pinLeft = functionLeft + FunctionWidth + ContainerPadding + 80;
            Pin2.Width = PinSize;
            Pin2.Height = PinSize;
            // Pin2 belongs to the second row and Pin4 to the first, so their Y values differ by
            // ContainerYDiff.
            Pin2.Position = new Point(pinLeft, PinTop + ContainerYDiff);

            Pin4.Width = PinSize;
            Pin4.Height = PinSize;
            Pin4.Position = new Point(pinLeft, PinTop);

            // Puts Status 80 left of the pin's width: 937 - 10 - 80 = 847.
            double statusLeft = pinLeft - PinSize - 80;

            Status.Width = StatusWidth;
            Status.Height = StatusHeight;
            // The Y of 350 is a fixed value, so it does not follow changes to the constants.
            Status.Position = new Point(statusLeft, 350);

            // These connectors reference SensorInput and the containers, so they are added only
            // after those items are positioned.
            AddSensorInputConnectorTo(Switch1Configuration);
            AddSensorInputConnectorTo(Switch2Configuration);
        }

        /// <summary>
        /// Builds one right-angle connector with a filled arrow from fixed connection points on
        /// SensorInput to the given container, then adds it to the diagram.
        /// </summary>
        private void AddSensorInputConnectorTo(DiagramContainer container)
        {
            DiagramConnector connector = new()
            {
                BeginItem = SensorInput,
                EndItem = container,
                Type = ConnectorType.RightAngle,
                BeginItemPointIndex = 4,
                EndItemPointIndex = 10,
                StrokeThickness = 4,
                Stroke = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(0xFF, 0x00, 0x62, 0xAE)),
                EndArrow = ArrowDescriptions.Filled90
            };

            PL20Diagram.Items.Add(connector);
        }
        #endregion

        private void PL20Diagram_Loaded(object sender, RoutedEventArgs e)
        {
            PL20Diagram.FitToPage();
        }
    }
}
