namespace Ralrarex.Common.Flex.DeviceDescription.Cpx
{
    /// <summary>
    /// A part of a Cpx record.
    /// </summary>
    public interface ICpxSubVariable : ICpxVariable, IFlexSubVariable
    {
    }
}
