namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// Internal variables are hidden from customers.
    /// </summary>
    public enum VariableVisibility
    {
        Internal = 0,
        Customer = 1
    }
}
