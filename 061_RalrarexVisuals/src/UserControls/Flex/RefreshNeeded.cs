namespace Ralrarex.Visuals.UserControls.Flex
{
    // use enum to force to use either No or Yes instead of true or false
    public enum RefreshNeeded
    {
        /// <summary>
        /// Callers must name the choice explicitly, so a bare bool cannot be passed by mistake.
        /// </summary>
        No,
        Yes,
    }
}
