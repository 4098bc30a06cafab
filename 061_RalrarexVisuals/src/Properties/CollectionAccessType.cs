namespace Ralrarex.Visuals.Properties;

/// <summary>
/// Specifies how a method that is used in a collection initializer should utilize its parameters.
/// </summary>
/// <seealso href="https://www.jetbrains.com/help/resharper/Reference__Code_Annotation_Attributes.html">For more information see: ReSharper Code Annotations.</seealso>
[Flags]
public enum CollectionAccessType {
    /// <summary>
    /// Does not enumerate and modify the collection.
    /// </summary>
    None = 0,

    /// <summary>
    /// Enumerate the contents of the collection instance, but does not change the collection.
    /// </summary>
    Read = 1,

    /// <summary>
    /// Modifies the contents of the collection, but does not change the reference to the collection instance.
    /// </summary>
    ModifyExistingContent = 2,

    /// <summary>
    /// Specifies that the method changes the contents of the collection and probably changes the collection instance to another collection instance as result.
    /// </summary>
    UpdatedContent = ModifyExistingContent | 4
}
