namespace Ralrarex.Common.HelpTip.Descriptions
{
    /// <summary>
    /// Layout of a help tip body: a single block, a row, a column or a two-column row.
    /// </summary>
    public enum HelpTipBaseType
    {
        Single,
        Row,
        Col,
        TwoColumnRow
    }
}
