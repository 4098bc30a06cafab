/*
 * Base for converters that build QA automation IDs, usable directly as XAML markup extensions,
 * prefixed with a tag taken from the type name of T.
 */
using System;
using System.Windows.Markup;

namespace Ralrarex.Visuals.Converters.Testing
{
    public abstract class AutomationIdConverter<T> : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        protected string BuildAutomationId(string? id, string? tag = null)
        {
            tag ??= GetTag();
            if (string.IsNullOrEmpty(id))
            {
                return "QA_" + tag + "_null_or_empty_value_passed";
            }

            // Example: tag DEVICEPARAMETER and id "Ip Address" yield
            // QA_DEVICEPARAMETER_IP_ADDRESS.
            return ("QA_" + tag + "_" + id).Trim().ToUpperInvariant().Replace(" ", "_");
        }

        protected string BuildNotImplementedId(object? value, string? tag = null)
        {
            tag ??= GetTag();
            if (value == null)
            {
                return "QA_" + tag + "_not_implemented_and_null_passed";
            }

            return ("QA_" + tag + "_not_implemented_for_" + value.GetType().Name).Replace(" ", "_");
        }

        private static string GetTag()
        {
            // For T = MenuAutomationIdConverter this uppercases the name and strips the suffix,
            // leaving MENU.
            return typeof(T).Name.ToUpperInvariant().Replace("AUTOMATIONIDCONVERTER", string.Empty);
        }
    }
}
