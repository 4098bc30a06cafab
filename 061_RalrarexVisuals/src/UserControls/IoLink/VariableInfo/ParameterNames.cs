/*
 * Shared key strings for the sorting index and associated document types parameters.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
    public static class ParameterNames
    {
        public const string SortingIndex = "sortingIndex";
        public const string AssociatedDocTypes = "associatedDocTypes";
    }
}
