/*
 * String keys used as parameter names; their values are camelCase, unlike the member names.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo
{
    public static class ParameterNames
    {
        public const string AssociatedDocTypes = "associatedDocTypes";
        public const string SortingIndex = "sortingIndex";
    }
}
