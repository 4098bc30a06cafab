namespace Ralrarex.Common.HelpTip.Storage
{
    /// <summary>
    /// Where a plugin's help tips are: the source id they are looked up by and their folder.
    /// </summary>
    public class HelpTipStorage : IHelpTipStorage
    {
        public HelpTipStorage(string id, string path)
        {
            Id = id;
            Path = path;
        }

        public string Path { get; set; }

        public string Id { get; }
    }
}
