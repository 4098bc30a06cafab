using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.IoLink.UserInterface
{
    /// <summary>
    /// One menu of a role's menu set (identification, parameter, observation or diagnosis) with the
    /// data items it shows, its sub menus' included.
    /// </summary>
    public class UserMenu
    {
        private readonly List<DataItemBase> _dataItems;

        public UserMenu(string displayName, List<DataItemBase> dataItems)
        {
            DisplayName = displayName;
            _dataItems = dataItems;
        }

        public string DisplayName { get; }

        public IEnumerable<DataItemBase> GetAllDataItems()
        {
            return _dataItems;
        }
    }
}
