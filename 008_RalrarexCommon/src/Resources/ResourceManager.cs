namespace Ralrarex.Common.Resources
{
    /// <summary>
    /// Where the add-ons keep their resources: the dictionary Resources/{name}Resources.xaml in
    /// the assembly Ralrarex.Plugins.AddOns.{name}.
    /// </summary>
    public static class ResourceManager
    {
        public static string GetResourceUri(string addOnName)
        {
            return $"pack://application:,,,/Ralrarex.Plugins.AddOns.{addOnName};component/Resources/{addOnName}Resources.xaml";
        }
    }
}
