using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;

namespace Ralrarex.Common.PluginInterfaces.Pages;

public abstract class PageBase : IPage
{
    private bool _isEnabled = true;

    protected PageBase(ICoreServices coreServices)
    {
        // A null services object fails at construction rather than on first resource lookup.
        CoreServices = coreServices ?? throw new ArgumentNullException(nameof(coreServices));
    }

    protected ICoreServices CoreServices { get; }

    /// <inheritdoc />
    public virtual string PageDisplayName { get; protected set; }

    /// <inheritdoc />
    public virtual string SideBarTitle => PageDisplayName;

    /// <inheritdoc />
    public virtual string ToolTip => PageDisplayName;

    /// <inheritdoc />
    public virtual IconSource PageIcon { get; protected set; }

    /// <inheritdoc />
    public virtual int SortingIndex => 0;

    /// <inheritdoc />
    public virtual GroupExpansionModes GroupExpansionModeLeft => GroupExpansionModes.Individual;

    /// <inheritdoc />
    public virtual GroupExpansionModes GroupExpansionModeRight => GroupExpansionModes.Individual;

    /// <inheritdoc />
    public bool IsEnabled
    {
        get => _isEnabled;
        protected set
        {
            _isEnabled = value;
            // Raised on every assignment, even when the value has not changed, so listeners must
            // tolerate repeats.
            IsEnabledChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    public event EventHandler IsEnabledChanged;

    /// <inheritdoc />
    public virtual bool IsAssociatedWithItem(IItemModelContainer item)
    {
        return false;
    }

    /// <inheritdoc />
    public virtual bool IsDefaultForItem(IItemModelContainer item)
    {
        // By default, no page is associated with a device. InfoPage will be open in this case.
        return false;
    }
}

/// <summary>
///     Defines how a group is expanded in the settings dialog.
/// </summary>
public enum GroupExpansionModes
{
    /// <summary>
    ///     All other groups will collapse and the group in question will expand.
    /// </summary>
    Radio,

    /// <summary>
    ///     All other groups remain in there state.
    /// </summary>
    Individual,

    /// <summary>
    ///     The groups stand one below the other, each keeping its own state.
    /// </summary>
    Vertical,

    /// <summary>
    ///     No rule of its own: the groups take the states stored for the document.
    /// </summary>
    None,

    /// <summary>
    ///     The groups' states are stored for the document when it is left.
    /// </summary>
    Enabled,

    /// <summary>
    ///     Only the first group starts expanded; every other one starts collapsed.
    /// </summary>
    FirstExpanded,

    /// <summary>
    ///     The first group is expanded; the others keep their states, which are stored.
    /// </summary>
    FirstExpandedOnce,

    /// <summary>
    ///     Each group is collapsed once, the first time it is shown; its state is stored.
    /// </summary>
    FirstExpandedAutomated,

    /// <summary>
    ///     The groups take the states stored for the document.
    /// </summary>
    Persistent,

    /// <summary>
    ///     As Persistent, with one group open at a time.
    /// </summary>
    PersistentAccordion
}
