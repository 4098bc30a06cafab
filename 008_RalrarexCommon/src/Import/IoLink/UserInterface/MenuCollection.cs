using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink.UserInterface
{
    /// <summary>
    /// The menus an IODD gives one user role.
    /// </summary>
    public class MenuCollection
    {
        public MenuCollection(MenuSet id, List<UserMenu> menus)
        {
            Id = id;
            Menus = menus;
        }

        public MenuSet? Id { get; }
        public IEnumerable<UserMenu> Menus { get; }

        public override string ToString() => Id.ToString();
    }
}
