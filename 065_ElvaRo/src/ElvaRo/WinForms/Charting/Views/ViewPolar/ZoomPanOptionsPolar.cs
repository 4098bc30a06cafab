/*
 * Polar-view zoom and pan options, layered on the round-view options and shown as an expandable
 * group in property grids, adding two wheel settings. Each property reads or writes its backing
 * field directly, with no validation.
 */
using System;
using System.ComponentModel;
using ElvaRo.WinForms.Charting.Views.ViewRound;

namespace ElvaRo.WinForms.Charting.Views.ViewPolar
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Zoom, pan options for Polar view.")]
    public class ZoomPanOptionsPolar : ZoomPanOptionsRound
    {
        /// <summary>
        /// Defaults to Pan. Both fields are internal, so code in the same assembly can use them
        /// without going through the properties.
        /// </summary>
        internal AxisWheelAction m_axisMouseWheelAction = AxisWheelAction.Pan;
        internal PolarAxisRotateAction m_axisRotateAction = PolarAxisRotateAction.Rotate;

        /// <summary>
        /// Passes no owner to the base class; both fields keep their defaults.
        /// </summary>
        public ZoomPanOptionsPolar() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">Owning ViewPolar</param>
        [Description("Constructor.")]
        public ZoomPanOptionsPolar(ViewRoundBase owner)
            : base(owner) { }

        /// <summary>
        /// Device wheel action on amplitude axis.
        /// </summary>
        [Description("Device wheel action on amplitude axis.")]
        public AxisWheelAction AxisWheelAction
        {
            get { return m_axisMouseWheelAction; }
            set
            {
                // Stored as given, with no check or change notification.
                m_axisMouseWheelAction = value;
            }
        }

        /// <summary>
        /// Device wheel action on circumference.
        /// </summary>
        [Description("Device wheel action on circumference.")]
        public PolarAxisRotateAction WheelRotateAction {
            get { return m_axisRotateAction; }
            set {
                // Stored as given, like AxisWheelAction, with no redraw triggered here.
                m_axisRotateAction = value;
            }
        }
    }

}
