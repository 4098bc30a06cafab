namespace Ralrarex.Common.PluginInterfaces.Pages
{
    /// <summary>
    /// A page told when it is shown (Activate) and when it is left (Deactivate).
    /// </summary>
    public interface IActivatablePage
    {
        void Activate();

        void Deactivate();
    }
}
