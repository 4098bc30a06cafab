/*
 * Declares a view binding diversion from PinnedItemsMenuViewModel to IoddMenuViewModel through its
 * From and To types.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;

    using Ralrarex.Common.Interfaces;

    public class PinnedItemsToIoddMenuViewDiverter : IViewBindingDiverter
    {
        public Type From => typeof(PinnedItemsMenuViewModel);

        public Type To => typeof(IoddMenuViewModel);
    }
}
