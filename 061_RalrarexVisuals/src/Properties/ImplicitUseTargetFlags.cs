namespace Ralrarex.Visuals.Properties;

/// <summary>
/// Specifies the target of implicit use.
/// </summary>
/// <seealso href="https://www.jetbrains.com/help/resharper/Reference__Code_Annotation_Attributes.html">For more information see: ReSharper Code Annotations.</seealso>
[Flags]
public enum ImplicitUseTargetFlags {
    /// <summary>
    /// Denotes the default value of implicit use target flags.
    /// </summary>
    Default = Itself,

    /// <summary>
    /// Denotes the value of implicit use target flags which specifies that the symbol itself is used implicitly.
    /// If no flag is specified, it would be default behavior.
    /// </summary>
    Itself = 1,

    /// <summary>
    /// Denotes the value of implicit use target flags which specifies that members directly inside symbol are used implicitly.
    /// </summary>
    Members = 2,

    /// <summary>
    /// Denotes the value of implicit use target flags which specifies that members of or inside symbol are used implicitly.
    /// </summary>
    WithMembers = Itself | Members
}
