namespace Ralrarex.Common.Flex.DeviceDescription.Cpx
{
    /// <summary>
    /// A Cpx variable read as one record, whose parts are its sub-variables.
    /// </summary>
    public interface ICpxRecordVariable : ICpxVariable, IFlexCompositeVariable
    {
    }
}
