namespace Ralrarex.Visuals.Properties;

/// <summary>
/// Specifies the condition that an asserted method parameter is expected to meet.
/// </summary>
/// <seealso href="https://www.jetbrains.com/help/resharper/Reference__Code_Annotation_Attributes.html">For more information see: ReSharper Code Annotations.</seealso>
public enum AssertionConditionType {
    /// <summary>
    /// Indicates that the marked parameter should be evaluated to <c>true</c>.
    /// </summary>
    IS_TRUE = 0,

    /// <summary>
    /// Indicates that the marked parameter should be evaluated to <c>false</c>.
    /// </summary>
    IS_FALSE = 1,

    /// <summary>
    /// Indicates that the marked parameter should be evaluated to <c>null</c> value.
    /// </summary>
    IS_NULL = 2,

    /// <summary>
    /// Indicates that the marked parameter should be evaluated to not <c>null</c> value.
    /// </summary>
    IS_NOT_NULL = 3
}
