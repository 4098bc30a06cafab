/*
 * Lists the menu sets of the current entry's IODD as items in a drop-down and reports the chosen
 * one as a role. UpdateCurrentItem stores the entry's Iodd and calls Update, which rebuilds the
 * drop-down items. When the drop-down raises ItemSelected, the handler raises RoleSelected with
 * that collection's Id. SelectRole moves the drop-down to the item whose collection has a given
 * Id.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Types;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public sealed class IoddUserRoleViewModel : GroupContentViewModelBase, IIoddUserRoleSelector
    {
        /// <summary>
        /// Null when the current item is not an IoddEntryViewModel; Update then leaves the
        /// drop-down empty.
        /// </summary>
        private Iodd? _iodd;
        public DropDownViewModel RoleSelectionViewModel { get; } = new DropDownViewModel();


        public IoddUserRoleViewModel()
        {
            // Subscribed once for the object's lifetime, so each ItemSelected of this drop-down
            // reaches the handler below.
            RoleSelectionViewModel.ItemSelected += RoleSelectionViewModelOnItemSelected;
            SortingIndex = 5;
        }

        /// <inheritdoc />
        public event EventHandler<RoleSelectedEventArgs>? RoleSelected;

        /// <inheritdoc />
        public override string DisplayName => "User Roles";

        /// <inheritdoc />
        public void SelectRole(MenuSet role)
        {
            // Matches on MenuCollection.Id only; items whose content is not a MenuCollection are
            // skipped.
            var matchingRole = RoleSelectionViewModel.Items.FirstOrDefault(i => i.Content is MenuCollection mc && mc.Id == role);

            // With no match the current drop-down selection is left unchanged.
            if (matchingRole != null)
            {
                RoleSelectionViewModel.CurrentItem = matchingRole;
            }
        }

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) => doc is IoddInfoDocViewModel;


        /// <inheritdoc />
        public override void UpdateCurrentItem(IItemModelContainer? item)
        {
            base.UpdateCurrentItem(item);

            // A null item or any other item type yields a null _iodd.
            _iodd = (item as IoddEntryViewModel)?.IoddIndexInfo.Iodd;
            Update();
        }

        private void Update()
        {
            // Cleared first so a previous IODD's roles never remain, even when the new one is null
            // or fails to load.
            RoleSelectionViewModel.Items.Clear();

            if (_iodd == null)
            {
                return;
            }

            OrderedValueMap<MenuSet, MenuCollection> menuSets;
            // Any exception while reading MenuSets is swallowed and the drop-down stays empty.
            try
            {
                menuSets = _iodd.MenuSets;
            }
            catch
            {
                return;
            }

            foreach (var menuSet in menuSets.Enumerate())
            {
                RoleSelectionViewModel.Items.Add(new DropDownItemViewModel(menuSet));
            }
        }

        private void RoleSelectionViewModelOnItemSelected(object? sender, DropDownItemViewModel? roleItem)
        {
            // The pattern binds a non-null Id to role; content that is not a MenuCollection, or
            // has a null Id, raises no event.
            if (roleItem?.Content is MenuCollection { Id: { } role } collection)
            {
                RoleSelected?.Invoke(this, new RoleSelectedEventArgs(role));
            }
        }
    }
}
