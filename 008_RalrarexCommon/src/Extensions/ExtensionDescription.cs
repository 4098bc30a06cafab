namespace Ralrarex.Common.Extensions
{
    /// <summary>
    /// What the extensions dialog shows of an add-on.
    /// </summary>
    public class ExtensionDescription
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Cost { get; set; }

        public string ImagePath { get; set; }
    }
}
