/*
 * LineStyle holds the width, pattern, pattern scale, anti-aliasing and color for drawing a series
 * line, as a serializable chart node. Color is kept in three forms: the UI Color, a ColorRD and
 * that ColorRD's int value. SetColor updates all three together and is used by the constructor,
 * the Color setter and deserialization. Only the UI color is serialized; the other two and the
 * render state are rebuilt after loading. Each public setter stores its value, clamping width and
 * pattern scale to at least 1, then makes the same yxvco call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using ElvaRo.RenderingDefinitions;

namespace ElvaRo.WinForms.Charting
{
    /// <summary>
    /// Line Style for use in series objects.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Line drawing parameters.")]
    public class LineStyle : ChartNode, IComparable
    {
        internal LineAntialias m_enumAntiAliasing;
        internal Color m_colorUI;
        /// <summary>
        /// m_iColor and m_colorRD are not serialized. SetColor derives them from m_colorUI, and
        /// OnDeserialized rebuilds them.
        /// </summary>
        [NonSerialized] internal int m_iColor;
        [NonSerialized] internal global::qeipy m_renderState;

        /// <summary>
        /// Chains to the owner constructor with a null owner. CreateCopy builds its copies through
        /// this form.
        /// </summary>
        public LineStyle() : this(null)
        {
        }

        internal double m_dWidth = 1d;
        internal LinePattern m_enumPattern = LinePattern.Solid;
        internal int m_iPatternScale = 1;
        /// <summary>
        /// Field initializers run before the constructor body, so m_colorRD already holds the first
        /// default series color when the body converts it.
        /// </summary>
        [NonSerialized] internal ColorRD m_colorRD = (ColorRD)DefaultColors.SeriesForBlackBackground[0];

        public LineStyle(IChartNode owner) : base(owner)
        {
            // Converts the default ColorRD to a Color through qeiuf.fabip and passes it to
            // SetColor, so all three color fields start consistent.
            SetColor(global::qeiuf.fabip(m_colorRD));
            InitializeDefaults();
        }

        internal void InitializeDefaults()
        {
        }

        /// <summary>
        /// Stores the UI Color, converts it to ColorRD through qeiuf.fabio, then caches that
        /// ColorRD's int Color in m_iColor.
        /// </summary>
        internal void SetColor(Color color)
        {
            m_colorUI = color;
            m_colorRD = global::qeiuf.fabio(m_colorUI);
            m_iColor = m_colorRD.Color;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Deserialization of a Serializable type runs no constructors or field initializers, so
        /// the NonSerialized caches would stay zero. They are rebuilt from the serialized
        /// m_colorUI, and the render state is reset to qeipy.vpeos.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            SetColor(m_colorUI);
            m_renderState = global::qeipy.vpeos;
        }

        /// <summary>
        /// Builds an ownerless copy by overwriting the new instance's constructor defaults field by
        /// field. The two color fields are filled through ChartTools.nlbxt, and m_iColor is copied
        /// directly.
        /// </summary>
        internal LineStyle CreateCopy()
        {
            LineStyle copy = new LineStyle();
            ChartTools.nlbxt(ref copy.m_colorRD, m_colorRD, ref copy.m_colorUI);
            copy.m_iColor = m_iColor;
            copy.m_enumAntiAliasing = m_enumAntiAliasing;
            copy.m_renderState = m_renderState;
            copy.m_enumPattern = m_enumPattern;
            copy.m_dWidth = m_dWidth;
            copy.m_iPatternScale = m_iPatternScale;
            return copy;
        }

        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Compares by reference only. The same instance gives 0; any other instance, even one with
        /// identical settings, gives -1 on either side of the comparison.
        /// </summary>
        public int CompareTo(LineStyle other)
        {
            if (!ReferenceEquals(this, other))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A null argument or a non-LineStyle object gives -1, because the is test fails for both.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is LineStyle)
            {
                return CompareTo(obj as LineStyle);
            }
            return -1;
        }

        [Description("Width of line.")]
        public double Width
        {
            get
            {
                return m_dWidth;
            }
            set
            {
                // Widths below 1 are clamped to 1. For example, 0.5 becomes 1, while 2.5 is stored
                // as given.
                if (value < 1d)
                {
                    m_dWidth = 1d;
                }
                else
                {
                    m_dWidth = value;
                }
                // Every setter ends with this same call after storing the new value, passing the
                // instance twice, 48u and an empty string.
                yxvco(this, this, 48u, "");
            }
        }

        [Description("Pattern of line.")]
        public LinePattern Pattern
        {
            get
            {
                return m_enumPattern;
            }
            set
            {
                m_enumPattern = value;
                yxvco(this, this, 48u, "");
            }
        }

        [Description("Pattern scale.")]
        public int PatternScale
        {
            get
            {
                return m_iPatternScale;
            }
            set
            {
                m_iPatternScale = value;
                // The value is stored first and then raised to 1 if smaller, so 0 or -3 both end
                // up as 1.
                if (m_iPatternScale < 1)
                {
                    m_iPatternScale = 1;
                }
                yxvco(this, this, 48u, "");
            }
        }

        [Description("Gets and sets anti-aliased line.")]
        public LineAntialias AntiAliasing
        {
            get
            {
                return m_enumAntiAliasing;
            }
            set
            {
                m_enumAntiAliasing = value;
                yxvco(this, this, 48u, "");
            }
        }

        [Description("Line color.")]
        public Color Color
        {
            get
            {
                return m_colorUI;
            }
            set
            {
                // Routing through SetColor updates m_colorRD and m_iColor along with the UI color
                // before yxvco runs.
                SetColor(value);
                yxvco(this, this, 48u, "");
            }
        }
    }
}
