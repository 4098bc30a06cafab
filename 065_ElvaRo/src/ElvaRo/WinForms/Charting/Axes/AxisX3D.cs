/*
 * Declares global using directives, which apply to every file in the compilation, and defines the
 * X-dimension 3D axis. AxisX3D passes AxisDimension3D.X to Axis3DBase from both constructors and
 * adds a manual location and an orientation plane. Each setter stores the value, calls
 * FreeDrawData, then raises NotifyPropertyChanged with the axis as both arguments, a zero code and
 * an empty name.
 */
#region Imports

global using System;
global using System.Runtime.InteropServices;
global using ElvaRo.WinForms.Charting.Axes3D;
global using ElvaRo.WinForms.Charting.Data;
global using ElvaRo.WinForms.Charting.Skins;
global using ElvaRo.WinForms.Charting.Palettes;
global using ElvaRo.WinForms.Charting.Legends;
global using ElvaRo.WinForms.Charting.Geometries;
global using ElvaRo.WinForms.Charting.Views.View3D;
global using ElvaRo.WinForms.Charting.Axes;
global using ElvaRo.WinForms.Charting.PointLineSeries;
global using ElvaRo.WinForms.Charting.Series3D;
global using ElvaRo.WinForms.Charting.Shapes3D;
global using ElvaRo.WinForms.Charting.Primitives;
global using ElvaRo.WinForms.Charting.Views.AxisView;
global using ElvaRo.WinForms.Charting.Tools;
global using ElvaRo.WinForms.Charting.Instructions;
global using System.Drawing;
global using System.Drawing.Imaging;
global using ElvaRo.WinForms.Charting;
global using System.ComponentModel;
#endregion
namespace ElvaRo.WinForms.Charting.Axes
{
    /// <summary>
    /// 3D X-axis.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [Description("3D X-axis.")]
    public class AxisX3D : Axis3DBase
    {
        /// <summary>
        /// Backing field for Location; being internal, assembly code can write it without the
        /// setter's FreeDrawData call and notification.
        /// </summary>
        internal AxisXLocation3D m_location;
        internal PlaneXAxis3D m_orientationPlane;

        /// <summary>
        /// Creates a primary axis with no owning view, passing a null View3DBase.
        /// </summary>
        public AxisX3D() : base((View3DBase)null, true, AxisDimension3D.X)
        {
        }
        /// <summary>
        /// Owner and primary flag come from the caller; the dimension is always X.
        /// </summary>
        public AxisX3D(View3DBase owner, bool isPrimary)
            : base(owner, isPrimary, AxisDimension3D.X)
        {
        }
   
        /// <summary>
        /// Manually set location. This selection is ignored when AutoLocation is used.
        /// </summary>
        [Description("Manually set location. This selection is ignored when AutoLocation is used.")]
        public AxisXLocation3D Location
        {
            get { return m_location; }
            set
            {
                m_location = value;
                FreeDrawData();
                NotifyPropertyChanged(this, this, 0u, "");
            }
        }

        /// <summary>
        /// Orientation plane of the axis bar and ticks.
        /// </summary>
        [Description("Orientation plane of the axis bar and ticks.")]
        public PlaneXAxis3D Orientation
        {
            get { return m_orientationPlane; }
            set
            {
                // Same sequence as the Location setter; there is no equality check, so every
                // assignment triggers both calls even when the value is unchanged.
                m_orientationPlane = value;
                FreeDrawData();
                NotifyPropertyChanged(this, this, 0u, "");
            }
        }
    }
}
