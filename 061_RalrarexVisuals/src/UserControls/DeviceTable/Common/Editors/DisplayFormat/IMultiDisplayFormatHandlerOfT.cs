namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat
{
    /// <summary>
    /// A switchable handler that formats and parses values of type T in its selected format.
    /// </summary>
    public interface IMultiDisplayFormatHandler<T> : IMultiDisplayFormatHandler, IDisplayFormatHandler<T>
    {
    }
}
