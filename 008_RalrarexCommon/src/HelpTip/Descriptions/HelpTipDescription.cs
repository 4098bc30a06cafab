using System.Collections.Generic;

namespace Ralrarex.Common.HelpTip.Descriptions
{
    /// <summary>
    /// The content of one help tip: its layout, its size and its elements in order.
    /// </summary>
    public class HelpTipDescription
    {
        public HelpTipBaseType HelpTipBaseType { get; set; }

        public HelpTipSize HelpTipSize { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public List<HelpTipElement> Elements { get; } = new List<HelpTipElement>();
    }
}
