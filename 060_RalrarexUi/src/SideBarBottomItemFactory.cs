/*
 * Builds the command items at the bottom of the side bar in a fixed order: extensions, help,
 * feedback, settings, about. Each item shows its dialog through the window manager, resolving it
 * from the lifetime scope.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.Extension;
using Ralrarex.Ui.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Ui;

/// <summary>
/// Each command opens its dialog, taken new from the container. Feedback and settings follow their
/// feature toggles; the extensions show where the program holds the extension service.
/// </summary>
public class SideBarBottomItemFactory : ISideBarBottomItemFactory
{
    private readonly ICoreServices _coreServices;
    private readonly ILifetimeScope _scope;

    public SideBarBottomItemFactory(ICoreServices coreServices, ILifetimeScope scope)
    {
        _coreServices = coreServices;
        _scope = scope;
    }

    public IEnumerable<SideBarItemViewModel> Create()
    {
        var items = new List<SideBarItemViewModel>();
        // Only the registration is checked; the extension service itself is not resolved here.
        if (_scope.IsRegistered<IExtensionService>())
        {
            items.Add(Item<IExtensionsDialog>("ExtensionsCommand", "Extensions", "Icon_Extensions"));
        }

        items.Add(Item<IHelpContentDialog>("HelpCommand", "Help", "Icon_Help"));
        if (_coreServices.FeatureToggles.IsFeatureEnabled<FeedbackFeature>())
        {
            items.Add(Item<IUserFeedbackDialog>("FeedbackCommand", "Feedback", "Icon_Feedback"));
        }

        if (_coreServices.FeatureToggles.IsFeatureEnabled<SettingsFeature>())
        {
            items.Add(Item<ISettingsBoxDialog>("SettingsCommand", "Settings", "Icon_Settings"));
        }

        items.Add(Item<IAboutBoxDialog>("AboutBoxCommand", "About", "Icon_About"));
        return items;
    }

    private SideBarItemViewModel Item<TDialog>(string id, string label, string iconKey)
    {
        // The icon is read once, when the item is built, while the dialog is resolved inside the
        // lambda, at the time the command runs, so building the list creates no dialogs.
        return new SideBarCommandItemViewModel(id, _coreServices.ResourceManager.GetImageAsset(iconKey), label, null,
            () => _coreServices.WindowManager.ShowDialogAsync(_scope.Resolve<TDialog>()));
    }
}
