/*
 * Static helpers for WPF visual trees, bindings and the dispatcher. The search methods walk the
 * tree through VisualTreeHelper: downward by recursing into each child, upward by following
 * GetParent until a match or the root. The other helpers convert values, queue or wait on
 * dispatcher work, set margins, create bindings in code, and refresh every binding in a subtree.
 * None of them keep state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Data;

namespace Ralrarex.Visuals.Utils
{
    public static class UIHelper
    {
        /// <summary>
        /// Lazily yields every descendant of type T in depth-first pre-order: each child comes
        /// before its own descendants, which come before its next sibling. A null root yields
        /// nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    if (child is T)
                    {
                        yield return (T)child;
                    }

                    // Recursion nests one iterator per tree level, so descendants of matching
                    // children are searched as well.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first T in the same depth-first pre-order as FindVisualChildren, or null
        /// when depObj is null or nothing matches.
        /// </summary>
        public static T FindFirstChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    if (child is T)
                    {
                        return (T)child;
                    }

                    // Returning from inside the loop stops the lazy enumeration at its first
                    // result, so the rest of this subtree is never walked.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        return childOfChild;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search for a T with the given Name; a null or empty name accepts the first T
        /// found. Returns null when nothing matches.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
            where T : DependencyObject
        {
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                // Only children that are not T are searched below; a T whose name does not match
                // is skipped together with its subtree.
                if (!(child is T))
                {
                    foundChild = FindChild<T>(child, childName);

                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    if (!(child is FrameworkElement frameworkElement) || frameworkElement.Name != childName)
                    {
                        continue;
                    }

                    foundChild = (T)child;
                    break;
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// The search starts at the parent, so the element itself is never returned even if it is a
        /// T; reaching the root gives null.
        /// </summary>
        public static T FindParentByType<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (null == parentObject) return null;

            if (parentObject is T parent)
            {
                return parent;
            }

            return FindParentByType<T>(parentObject);
        }

        public static DependencyObject FindParentByName(DependencyObject child, string parentName)
        {
            // The walk also ends with null at the first ancestor that is not a FrameworkElement,
            // since only FrameworkElement has a Name.
            FrameworkElement parentObject = VisualTreeHelper.GetParent(child) as FrameworkElement;
            if (parentObject == null)
            {
                return null;
            }

            if (parentObject.Name == parentName)
            {
                return parentObject;
            }

            return FindParentByName(parentObject, parentName);
        }

        public static double ObjectToDouble(object obj)
        {
            // Values that are not IConvertible, including null, become 0.0. A null format provider
            // means the current culture when a string is parsed, so "abc" throws instead of
            // returning 0.
            return obj is IConvertible convertible ? convertible.ToDouble(null) : 0.0;
        }

        /// <summary>
        ///     Performs the actual handling of the OnChildrenLoadedAction.
        /// </summary>
        public static void OnChildrenLoadedAction(DispatcherObject parent, Action action)
        {
            if (parent == null) return;

            // BeginInvoke returns at once; the action runs later, after queued work of higher
            // priority such as layout and render.
            parent.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, action);
        }

        private static readonly Action EmptyDelegate = delegate { };

        public static void ForceRefresh(UIElement uiElement)
        {
            // The delegate does nothing; the synchronous Invoke at Render priority makes the
            // caller wait until queued work of higher priority, such as pending rendering, has
            // been processed.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }

        public static void SetControlMargin(Control control, double left, double top, double right, double bottom)
        {
            // Thickness is a value type, so the edited copy only takes effect when it is assigned
            // back to Margin.
            Thickness margin = control.Margin;
            margin.Left   = left;
            margin.Top    = top;
            margin.Right  = right;
            margin.Bottom = bottom;
            control.Margin = margin;
        }

        public static void Bind(this FrameworkElement target, DependencyProperty propdp, object dataContext = null,
                                   string propertyPath = null, BindingMode mode = BindingMode.OneTime)
        {
            // With no path given, the binding targets the source property named like the
            // dependency property, e.g. WidthProperty binds to "Width".
            if (propertyPath == null) propertyPath = propdp.Name;

            // The DataContext is read once here and set as an explicit Source, so later changes to
            // the target's DataContext do not move the binding.
            if (dataContext == null) dataContext = target.DataContext;

            Binding binding = new Binding
            {
                Source                = dataContext,
                Path                  = new PropertyPath(propertyPath),
                Mode                  = mode,
                UpdateSourceTrigger   = UpdateSourceTrigger.PropertyChanged 
            };
            BindingOperations.SetBinding(target, propdp, binding);
        }
        public static void UpdateAllBindings(this DependencyObject o)
        {
            // This gets the FieldInfo for all dependency 
            // properties declared in the current class and its base classes.
            List<FieldInfo> lfiAll = new List<FieldInfo>();
            // Walks from the runtime type up to, but not including, object; GetFields with no
            // flags returns only public fields.
            for (Type t = o.GetType(); t != typeof(object); t = t.BaseType)
            {
                lfiAll.AddRange(t.GetFields());
            }

            // This retains only the dependency properties from the collection created above.
            List<FieldInfo> lfi = lfiAll.Where(x => x.FieldType == typeof(DependencyProperty)).ToList();

            foreach (FieldInfo fi in lfi)
            {
                // GetValue(o) reads the static DependencyProperty field; properties with no
                // binding on o give null and are skipped.
                BindingExpression be = BindingOperations.GetBindingExpression(o, (DependencyProperty)fi.GetValue(o));
                be?.UpdateTarget();
            }

            int count = VisualTreeHelper.GetChildrenCount(o);

            // Recursion repeats the refresh for each visual descendant, pushing source values to
            // every bound target in the subtree.
            for (int i = 0; i < count; i++)
                UpdateAllBindings(VisualTreeHelper.GetChild(o, i));
        }

    }
}
