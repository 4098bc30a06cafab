/*
 * Exposes a read-only collection of tab bar button view models.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IProvideTabBarButtons
    {
        IReadOnlyCollection<TabBarButtonViewModel> TabBarButtons { get; }
    }
}
