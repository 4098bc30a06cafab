namespace Ralrarex.Common.Settings
{
    /// <summary>
    /// The user's customizations of the program, named by the settings screen.
    /// </summary>
    public class Customizations
    {
        public bool ShowSplash { get; set; } = true;

        public bool ConfirmExit { get; set; }

        public bool FloatSidebar { get; set; } = true;
    }
}
