namespace Ralrarex.Common.Services
{
    /// <summary>
    /// Keys the services read.
    /// </summary>
    public static class Constants
    {
        // The extension service's cache key is not in the sources: it is declared without a value,
        // and none is made here.
        public static readonly string ExtensionServiceKey;
    }
}
