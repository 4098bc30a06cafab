namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// Internal variables are hidden from customers.
    /// </summary>
    public enum VariableVisibility
    {
        Internal = 0,
        Customer = 1,
        /// <summary>
        /// Not shown to the user; its name is marked with a leading "*".
        /// </summary>
        Hidden = 2
    }
}
