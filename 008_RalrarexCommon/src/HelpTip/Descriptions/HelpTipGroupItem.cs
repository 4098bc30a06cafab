namespace Ralrarex.Common.HelpTip.Descriptions
{
    /// <summary>
    /// One entry of a list, group or picture list element: a header with its text, or a picture
    /// (path relative to the help tip's resource folder) shown at the given scale.
    /// </summary>
    public class HelpTipGroupItem
    {
        public string Header { get; set; }

        public string Text { get; set; }

        public string PicturePath { get; set; }

        public float PictureScale { get; set; } = 1;
    }
}
