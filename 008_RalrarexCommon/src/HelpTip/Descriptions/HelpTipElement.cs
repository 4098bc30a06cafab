namespace Ralrarex.Common.HelpTip.Descriptions
{
    /// <summary>
    /// One element of a help tip.
    /// </summary>
    public class HelpTipElement
    {
        public HelpTipElement(HelpTipContentType contentType)
        {
            ContentType = contentType;
        }

        public HelpTipContentType ContentType { get; }

        public string Header { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The entries of a List, Group or PictureList element.
        /// </summary>
        public List<HelpTipGroupItem> Items { get; } = new List<HelpTipGroupItem>();
    }
}
