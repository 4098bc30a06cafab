/*
 * Shows the IO-Link sensor's IODD menu sets as a drop-down of user roles. When a role is picked,
 * it raises RoleSelected with that menu set's id. UpdateCurrentItem fills the list again whenever
 * the selected item is a sensor that has an IODD. SelectRole lets other code choose a role by id,
 * and an id that is not in the list is ignored.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using UserInterface = Ralrarex.Common.Import.IoLink.UserInterface;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public sealed class IoddUserRoleViewModel : GroupContentViewModelBase, IIoddUserRoleSelector
    {
        public DropDownViewModel RoleSelectionViewModel { get; } = new DropDownViewModel();
        private Iodd _iodd;

        public IoddUserRoleViewModel()
        {
            RoleSelectionViewModel.ItemSelected += RoleSelectionViewModel_ItemSelected;
            SortingIndex = 5;
        }

        public event EventHandler<RoleSelectedEventArgs> RoleSelected;

        public override string DisplayName => "User Roles";

        public void SelectRole(MenuSet role)
        {
            // Items are matched by the Id of their MenuCollection content.
            var item = RoleSelectionViewModel.Items.FirstOrDefault(i => (i.Content as UserInterface.MenuCollection).Id == role);
            if(item != null)
            {
                RoleSelectionViewModel.CurrentItem = item;
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only the document type decides whether this group is shown.
            return doc is Docs.IoddTable.IoddTableViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // If the sensor has no IODD, or the item is not an IO-Link sensor, the previous IODD
            // and list stay in place.
            if (item.ItemModel is IIoLinkSensor ioLinkSensor && ioLinkSensor.HasIodd)
            {
                _iodd = ioLinkSensor.IoddExt.Iodd;
                Update();
            }
        }

        private void Update()
        {
            // The list is cleared first, so it never mixes roles from two IODDs.
            RoleSelectionViewModel.Items.Clear();
            if (_iodd == null)
            {
                return;
            }
            foreach (var role in _iodd.MenuSets.Enumerate())
            {
                RoleSelectionViewModel.Items.Add(new DropDownItemViewModel(role));
            }
        }

        private void RoleSelectionViewModel_ItemSelected(object sender, DropDownItemViewModel roleItem)
        {
            // A null selection, or content that is not a MenuCollection, raises no event.
            var menuSetId = (roleItem?.Content as UserInterface.MenuCollection)?.Id;

            if (menuSetId != null)
            {
                RoleSelected?.Invoke(this, new RoleSelectedEventArgs(menuSetId.Value));
            }
        }
    }
}
