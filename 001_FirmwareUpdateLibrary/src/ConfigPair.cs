/// <summary>
/// A mutable pair of key and value strings; both start as null until set.
/// </summary>
internal class ConfigPair
{
    public string Key { get; set; }
    public string Value { get; set; }
}
