namespace Ralrarex.Common.HelpTip.Descriptions
{
    /// <summary>
    /// Layout of a help tip body: a single block, a row, a column, a two-column row, or a table of rows.
    /// </summary>
    public enum HelpTipBaseType
    {
        Single,
        Row,
        Col,
        TwoColumnRow,
        Table
    }
}
