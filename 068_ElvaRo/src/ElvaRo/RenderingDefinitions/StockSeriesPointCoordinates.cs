using System;
using System.ComponentModel;

namespace ElvaRo.RenderingDefinitions {
    /// <summary>
    /// Stock series point coordinates.
    /// </summary>
    [Serializable()]
    [Description("Stock series points coordinates.")]
    internal struct StockSeriesPointCoordinates {
        /// <summary>
        /// Range.
        /// </summary>
        [Description("Range.")]
        public RectangleRD Range;
        /// <summary>
        /// Index.
        /// </summary>
        [Description("Index.")]
        public int Index;
        /// <summary>
        /// Last data index at column.
        /// </summary>
        [Description("Last data index at column.")]
        public int LastIndex;
        /// <summary>
        /// Close above Open.
        /// </summary>
        [Description("Close above Open.")]
        public bool CloseAboveOpen;
        /// <summary>
        /// High.
        /// </summary>
        [Description("High.")]
        public PointFloat High;
        /// <summary>
        /// Low.
        /// </summary>
        [Description("Low.")]
        public PointFloat Low;
        /// <summary>
        /// Transaction.
        /// </summary>
        [Description("Transaction.")]
        public double Transaction;
        /// <summary>
        /// Volume.
        /// </summary>
        [Description("Volume.")]
        public double Volume;
    }
}
