/*
 * Orders item-selector entries by their Text using an injected string comparer, for both the
 * generic and the non-generic comparer interfaces.
 */
using System.Collections;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ItemSelectorItemComparer : IComparer<IItemSelectorItemViewModel>, IComparer
    {
        private readonly IComparer<string> _stringComparer;

        public ItemSelectorItemComparer(IComparer<string> stringComparer)
        {
            _stringComparer = stringComparer;
        }

        /// <summary>
        /// Objects that are not item-selector entries become null and are ordered as null.
        /// </summary>
        public int Compare(object x, object y)
        {
            return Compare(x as IItemSelectorItemViewModel, y as IItemSelectorItemViewModel);
        }

        public int Compare(IItemSelectorItemViewModel x, IItemSelectorItemViewModel y)
        {
            // A null x sorts first, even when y is also null, so two nulls compare as -1 rather
            // than 0.
            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return _stringComparer.Compare(x.Text, y.Text);
        }
    }
}
