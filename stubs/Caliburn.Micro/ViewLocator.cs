// Stands in for Caliburn.Micro's ViewLocator and ViewModelBinder (platform package Caliburn.Micro,
// not served here): a view model's view is found by the naming rule and bound to it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// Finds the view of a view model by Caliburn's naming rule: "ViewModels" becomes "Views" in the
    /// namespace and the trailing "ViewModel" of the type name becomes "View" (or a trailing "Model" is
    /// dropped), looked up in the model's own assembly and in <see cref="AssemblySource.Instance"/>.
    /// </summary>
    public static class ViewLocator
    {
        public static IEnumerable<string> GetViewTypeNames(Type modelType)
        {
            var name = modelType.FullName;
            if (name == null)
            {
                yield break;
            }

            var tick = name.IndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }

            var lastDot = name.LastIndexOf('.');
            var ns = lastDot < 0 ? string.Empty : name.Substring(0, lastDot + 1);
            var typeName = name.Substring(lastDot + 1);
            if (!typeName.EndsWith("Model", StringComparison.Ordinal))
            {
                yield break;
            }

            var viewName = typeName.Substring(0, typeName.Length - "Model".Length);
            if (!viewName.EndsWith("View", StringComparison.Ordinal))
            {
                viewName += "View";
            }

            var viewsNs = ns.Replace(".ViewModels.", ".Views.");
            if (viewsNs.EndsWith("ViewModels.", StringComparison.Ordinal))
            {
                viewsNs = viewsNs.Substring(0, viewsNs.Length - "ViewModels.".Length) + "Views.";
            }

            yield return viewsNs + viewName;
            if (viewsNs != ns)
            {
                yield return ns + viewName;
            }
        }

        public static Type LocateTypeForModelType(Type modelType)
        {
            var assemblies = new[] { modelType.Assembly }.Concat(AssemblySource.Instance).Distinct().ToList();
            foreach (var viewTypeName in GetViewTypeNames(modelType))
            {
                foreach (var assembly in assemblies)
                {
                    var viewType = assembly.GetType(viewTypeName, false);
                    if (viewType != null && typeof(UIElement).IsAssignableFrom(viewType) && !viewType.IsAbstract)
                    {
                        return viewType;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The view for the model; a view the model already holds for this context is reused. Where
        /// no view is found, a text saying so stands in its place (as Caliburn does).
        /// </summary>
        public static UIElement LocateForModel(object model, object context = null)
        {
            if (model is UIElement element)
            {
                return element;
            }

            if (model is IViewAware viewAware && viewAware.GetView(context) is UIElement existing
                && (existing as FrameworkElement)?.Parent == null)
            {
                return existing;
            }

            var viewType = LocateTypeForModelType(model.GetType());
            if (viewType == null)
            {
                return new TextBlock { Text = $"Cannot find view for {model.GetType()}." };
            }

            return (UIElement)Activator.CreateInstance(viewType);
        }
    }

    /// <summary>
    /// Binds a view to its model: the model becomes the view's DataContext and, where it is view
    /// aware, the view is attached to it.
    /// </summary>
    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }

            if (viewModel is IViewAware viewAware && !ReferenceEquals(viewAware.GetView(context), view))
            {
                viewAware.AttachView(view, context);
            }
        }
    }
}
