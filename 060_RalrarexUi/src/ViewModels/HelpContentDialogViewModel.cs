/*
 * Shows a help dialog with three fixed tabs built from the link, manual and FAQ services, in the
 * order videos, manuals, FAQs. It exposes the selected tab's item as SelectedViewModel for the
 * content area. It only tracks the selection: unlike the about box, it does not activate or
 * deactivate tabs when they switch.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.FaqService;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Services.ManualService;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.ComponentModel;
using System.Linq;

namespace Ralrarex.Ui.ViewModels;

public sealed class HelpContentDialogViewModel : Screen, IHelpContentDialog
{
    private PropertyChangedBase _selectedViewModel;

    public HelpContentDialogViewModel(ICoreServices coreServices, ILinkService linkService, IManualService manualService, IFaqService faqService)
    {
        var helpVideosTabVm = new HelpVideosTabViewModel(linkService);
        var helpManualsTabVm = new HelpManualsTabViewModel(coreServices, manualService);
        var helpFaqTabVm = new HelpFaqTabViewModel(faqService);
        TabBarVm = new TabBarViewModel();
        TabBarVm.AddTab(new TabViewModel(helpVideosTabVm));
        TabBarVm.AddTab(new TabViewModel(helpManualsTabVm));
        TabBarVm.AddTab(new TabViewModel(helpFaqTabVm));
        TabBarVm.PropertyChanged += TabBarVm_PropertyChanged;
        // Subscribing before the first tab is selected lets that selection, if it raises
        // PropertyChanged, set SelectedViewModel to the videos tab.
        TabBarVm.SelectedTab = TabBarVm.Tabs.First();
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

    private void TabBarVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (sender is not TabBarViewModel)
        {
            return;
        }

        if (e.PropertyName.Equals(nameof(TabBarVm.SelectedTab)))
        {
            // The as cast yields null for a tab item that is not a PropertyChangedBase.
            SelectedViewModel = TabBarVm.SelectedTab.TabItem as PropertyChangedBase;
        }
    }
}
