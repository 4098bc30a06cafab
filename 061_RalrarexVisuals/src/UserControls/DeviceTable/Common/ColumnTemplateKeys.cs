/*
 * Holds string keys for column templates.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public static class ColumnTemplateKeys
    {
        public const string Name = nameof(Name);
        /// <summary>
        /// This key's value is "IolName", not its own member name.
        /// </summary>
        public const string IoddName = "IolName";
        public const string Value = nameof(Value);
        public const string RangeInfo = nameof(RangeInfo);
    }
}
