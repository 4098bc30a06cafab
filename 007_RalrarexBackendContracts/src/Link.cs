namespace Ralrarex.Backend.Contracts
{
    /// <summary>
    /// Element of LorsavoMedia.Links. Ref and Rel are plain strings with no format checks.
    /// </summary>
    public class Link
    {
        public string Ref { get; set; }
        public string Rel { get; set; }
    }
}
