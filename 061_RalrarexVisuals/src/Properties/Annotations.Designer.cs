using System;

namespace Ralrarex.Visuals.Properties
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute;

    /// <summary>
    ///     Indicates that the value of marked element could be <c>null</c> sometimes,
    ///     so the check for <c>null</c> is necessary before its usage.
    ///     <example>
    ///         <code>
    /// [CanBeNull] public object Test() { return null; }
    /// public void UseTest() {
    ///   var p = Test();
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
    /// }
    /// </code>
    ///     </example>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Interface |
                    AttributeTargets.GenericParameter)]
    public sealed class CanBeNullAttribute : Attribute;

    /// <summary>
    ///     Indicates that the value of marked element could never be <c>null</c>.
    ///     <example>
    ///         <code>
    /// [NotNull] public object Foo() {
    ///   return null; // Warning: Possible 'null' assignment
    /// }
    /// </code>
    ///     </example>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Interface |
                    AttributeTargets.GenericParameter)]
    public sealed class NotNullAttribute : Attribute;

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemNotNullAttribute : Attribute;

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemCanBeNullAttribute : Attribute;

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute([NotNull] string parameterName) => ParameterName = parameterName;

        [CanBeNull]
        public string ParameterName { get; }
    }
}
