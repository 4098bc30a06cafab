namespace Ralrarex.Visuals.UserControls.ViewModels
{
    /// <summary>
    /// A group shown as one fold of an accordion (GroupHolderTemplateSelector picks its template).
    /// </summary>
    public interface IAccordionGroupViewModel : IGroupViewModel
    {
    }
}
