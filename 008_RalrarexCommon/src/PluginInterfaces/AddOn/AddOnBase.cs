namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    /// <summary>
    /// Base of the add-on plugins: an add-on names itself; its unique name is the full name of its
    /// class, its version 1.0 unless it gives one, and loading and unloading do nothing of their own.
    /// </summary>
    public abstract class AddOnBase : IAddOn
    {
        public virtual string PluginUniqueName => GetType().FullName;

        public abstract string PluginDisplayName { get; }

        public virtual int PluginMajorVersion => 1;

        public virtual int PluginMinorVersion => 0;

        public virtual void OnLoaded()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
