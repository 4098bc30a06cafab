/*
 * Settings holder for a sidebar's collapsed flag and its save and collapse behaviours;
 * CollapsedBehaviour defaults to Remember.
 */
namespace Ralrarex.Visuals.Utils
{
    public class SideBarCollapsedConfigurationData
    {
        public CollapsedStateSaveBehaviour SaveBehaviour { get; set; }

        public bool IsCollapsed { get; set; }

        public CollapsedStateBehaviour CollapsedBehaviour { get; set; } = CollapsedStateBehaviour.Remember;
    }
}
