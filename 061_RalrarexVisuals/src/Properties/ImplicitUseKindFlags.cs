namespace Ralrarex.Visuals.Properties;

/// <summary>
/// Provides an implicit use kinds flags of the symbol.
/// </summary>
/// <seealso href="https://www.jetbrains.com/help/resharper/Reference__Code_Annotation_Attributes.html">For more information see: ReSharper Code Annotations.</seealso>
[Flags]
public enum ImplicitUseKindFlags {
    /// <summary>
    /// Denotes a default value of implicit use kinds flags.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// <summary>
    /// Denotes the value of implicit use kinds flags which is used when a symbol decorated with attribute is used somewhere in code.
    /// </summary>
    Access = 1,

    /// <summary>
    /// Denotes the value of implicit use kinds flags which is used when a symbol decorated with attribute is assigned somewhere in code.
    /// </summary>
    Assign = 2,

    /// <summary>
    /// Denotes the value of implicit use kinds flags which is used when a type marked with attribute is instantiated with a fixed constructor signature.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,

    /// <summary>
    /// Denotes the value of implicit use kinds flags which is used when a type marked with attribute is instantiated without a fixed constructor signature.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
}
