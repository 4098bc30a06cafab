using System.Windows.Media;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    /// Holds a geometry with its stroke and fill brushes for drawing an icon path.
    /// </summary>
    public class PathData
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PathData" /> class.
        /// </summary>
        public PathData()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PathData" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data value can either be a <see cref="string" /> or
        ///     <see cref="Geometry" />. if it is string than the value will be considered
        ///     as a resourcekey for the <see cref="Geometry" />
        /// </param>
        /// <param name="stroke">
        ///     The stroke value can either be a <see cref="string" /> or
        ///     <see cref="Brush" />. if it is string than the value will be considered
        ///     as a resourcekey for the <see cref="Brush" />
        /// </param>
        /// <param name="fill">
        ///     The fill value can either be a <see cref="string" /> or
        ///     <see cref="Brush" />. if it is string than the value will be considered
        ///     as a resourcekey for the <see cref="Brush" />
        /// </param>
        public PathData(object data, object stroke = null, object fill = null)
        {
            // Resource keys are resolved once here; call Initialize again to pick up other
            // resources.
            Initialize(data, stroke, fill);
        }

        /// <summary>
        ///     Gets or sets the Data
        /// </summary>
        public Geometry Data { get; set; }

        /// <summary>
        ///     Gets or sets the StrokeBrush
        /// </summary>
        public Brush StrokeBrush { get; set; }

        /// <summary>
        ///     Gets or sets the FillBrush
        /// </summary>
        public Brush FillBrush { get; set; }

        /// <summary>
        ///     Initializes the specified data.
        /// </summary>
        /// <param name="data">
        ///     The data value can either be a <see cref="string" /> or
        ///     <see cref="Geometry" />. if it is string than the value will be considered
        ///     as a resourcekey for the <see cref="Geometry" />
        /// </param>
        /// <param name="stroke">
        ///     The stroke value can either be a <see cref="string" /> or
        ///     <see cref="Brush" />. if it is string than the value will be considered
        ///     as a resourcekey for the <see cref="Brush" />
        /// </param>
        /// <param name="fill">
        ///     The fill value can either be a <see cref="string" /> or
        ///     <see cref="Brush" />. if it is string than the value will be considered
        ///     as a resourcekey for the <see cref="Brush" />
        /// </param>
        public void Initialize(object data, object stroke = null, object fill = null)
        {
            // A string is looked up and cast, so a key naming a resource of another type throws
            // InvalidCastException; a non-string, non-Geometry value yields null.
            if (data is string dataKey)
                Data = (Geometry)Resource.FindResource(dataKey);
            else
                Data = data as Geometry;

            // Same rule for the stroke: null or a non-Brush object leaves StrokeBrush null.
            if (stroke is string strokeKey)
                StrokeBrush = (Brush)Resource.FindResource(strokeKey);
            else
                StrokeBrush = stroke as Brush;

            // Same rule for the fill: null or a non-Brush object leaves FillBrush null.
            if (fill is string fillKey)
                FillBrush = (Brush)Resource.FindResource(fillKey);
            else
                FillBrush = fill as Brush;
        }
    }
}
