/*
 * A 3D axis whose dimension is fixed to X through the base constructor, holding a location and an
 * orientation plane; setting either property stores the value, calls FreeDrawData, then raises
 * NotifyChartChanged.
 */
using System;
using System.ComponentModel;

namespace ElvaRo.WPF.Charting.Axes
{
    /// <summary>
    /// 3D X-axis.
    /// </summary>
    [Serializable()]
    [Description("3D X-axis.")]
    public class AxisX3D : Axis3DBase
    {

        /// <summary>
        /// Internal, so code elsewhere in the assembly can write it directly, bypassing the
        /// setter's FreeDrawData and notification calls.
        /// </summary>
        internal AxisXLocation3D m_location;

        internal PlaneXAxis3D m_orientationPlane;

        /// <summary>
        /// Passes a null owner and marks the axis as primary.
        /// </summary>
        public AxisX3D()
            : base(null, true, AxisDimension3D.X)
        {

        }

        public AxisX3D(Views.View3D.View3DBase owner, bool isPrimary)
            : base(owner, isPrimary, AxisDimension3D.X)
        { 
        }

        /// <summary>
        /// Manually set location. This selection is ignored when AutoLocation is used.
        /// </summary>
        [Description("Manually set location. This selection is ignored when AutoLocation is used.")]
        public AxisXLocation3D Location
        {
            get { return this.m_location; }
            set
            {
                // No equality check: assigning the current value still triggers both calls below.
                this.m_location = value;
                this.FreeDrawData();
                this.NotifyChartChanged(this, this, 0u, "");
            }
        }

        /// <summary>
        /// Orientation plane of the axis bar and ticks.
        /// </summary>
        [Description("Orientation plane of the axis bar and ticks.")]
        public PlaneXAxis3D Orientation
        {
            get { return this.m_orientationPlane; }
            set
            {
                this.m_orientationPlane = value;
                this.FreeDrawData();
                this.NotifyChartChanged(this, this, 0u, "");
            }
        }

    }
}
