/*
 * Shows the about-dialog items as tabs in SortingIndex order and keeps SelectedViewModel pointing
 * at the selected tab's item. Two TabBarViewModel events carry selection changes here:
 * PropertyChanged updates the bound content, and SelectedTabChanged deactivates the old tab item
 * and activates the new one. When the dialog activates with nothing selected, the first tab is
 * chosen.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Ui.ViewModels;

public sealed class AboutBoxDialogViewModel : Screen, IAboutBoxDialog
{
    private PropertyChangedBase _selectedViewModel;

    public AboutBoxDialogViewModel(IEnumerable<IAboutDialogItem> aboutDialogItems)
    {
        TabBarVm = new TabBarViewModel();
        // OrderBy is stable, so lower indices come first and items that share a SortingIndex keep
        // their injected order.
        aboutDialogItems.OrderBy(item => item.SortingIndex)
            .ForEach(item => TabBarVm.AddTab(new TabViewModel(item)));
        TabBarVm.PropertyChanged += TabBarVm_PropertyChanged;
        TabBarVm.SelectedTabChanged += TabBarVm_SelectedTabChanged;
    }

    public TabBarViewModel TabBarVm { get; }

    public PropertyChangedBase SelectedViewModel
    {
        get => _selectedViewModel;
        private set
        {
            _selectedViewModel = value;
            NotifyOfPropertyChange(nameof(SelectedViewModel));
        }
    }

    protected override Task OnActivateAsync(CancellationToken cancellationToken)
    {
        // An earlier selection survives reactivation; with no tabs, FirstOrDefault leaves the
        // selection null.
        if (TabBarVm.SelectedTab == null)
        {
            TabBarVm.SelectedTab = TabBarVm.Tabs.FirstOrDefault();
        }

        return Task.CompletedTask;
    }

    private void TabBarVm_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
        // AsyncContext.Run blocks the handler until both steps finish, so the old item is
        // deactivated before the new one activates; passing false deactivates without closing.
        AsyncContext.Run(async () =>
        {
            if (e.PreviousTabItem is IDeactivate previousDeactivate)
            {
                await previousDeactivate.DeactivateAsync(false);
            }

            if (e.SelectedTabItem is IActivate selectedActivate)
            {
                await selectedActivate.ActivateAsync();
            }
        });
    }

    private void TabBarVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (sender is not TabBarViewModel)
        {
            return;
        }

        if (e.PropertyName.Equals(nameof(TabBarVm.SelectedTab)))
        {
            SelectedViewModel = TabBarVm.SelectedTab.TabItem as PropertyChangedBase;
        }

    }
}
