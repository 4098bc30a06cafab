// Stands in for Caliburn.Micro's Message.Attach (platform package Caliburn.Micro, not served here).
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Caliburn.Micro
{
    /// <summary>
    /// <c>cal:Message.Attach</c>: calls a method of the element's DataContext when an event fires.
    /// Forms: <c>Method</c> (a button's Click) and <c>[Event Name] = [Action Method(args)]</c>, several
    /// separated by ';'. The arguments the views pass are $dataContext and $eventArgs. A <c>CanMethod</c> property
    /// that is false blocks the call.
    /// </summary>
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message),
                new PropertyMetadata(null, OnAttachChanged));

        private static readonly Regex LongForm =
            new Regex(@"^\s*\[\s*Event\s+(?<event>\w+)\s*\]\s*=\s*\[\s*Action\s+(?<action>.+?)\s*\]\s*$");

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is not string text || d is not FrameworkElement element)
            {
                return;
            }

            foreach (var part in text.Split(';').Where(p => !string.IsNullOrWhiteSpace(p)))
            {
                var match = LongForm.Match(part);
                // The short form always hooks Click in this stub, whatever the element; Caliburn
                // instead picks the element's default event by convention, such as Click for a
                // button.
                var eventName = match.Success ? match.Groups["event"].Value : nameof(ButtonBase.Click);
                var action = match.Success ? match.Groups["action"].Value : part.Trim();
                Hook(element, eventName, action);
            }
        }

        private static void Hook(FrameworkElement element, string eventName, string action)
        {
            var eventInfo = element.GetType().GetEvent(eventName)
                ?? throw new InvalidOperationException($"{element.GetType().Name} has no event {eventName}.");
            var handlerType = eventInfo.EventHandlerType;
            var target = new ActionTarget(element, action);
            // The handler's signature is (object sender, TArgs e); an open delegate over the target
            // fits any such event.
            var handler = Delegate.CreateDelegate(handlerType, target,
                typeof(ActionTarget).GetMethod(nameof(ActionTarget.Run)));
            eventInfo.AddEventHandler(element, handler);
        }

        private sealed class ActionTarget
        {
            private readonly FrameworkElement _element;
            private readonly string _methodName;
            private readonly string[] _arguments;

            public ActionTarget(FrameworkElement element, string action)
            {
                _element = element;
                var open = action.IndexOf('(');
                _methodName = (open < 0 ? action : action.Substring(0, open)).Trim();
                _arguments = open < 0
                    ? Array.Empty<string>()
                    : action.Substring(open + 1).TrimEnd(')', ' ').Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(a => a.Trim()).ToArray();
            }

            public void Run(object sender, object eventArgs)
            {
                // The target is the nearest data context, from the element up its parents, that has
                // the method (as Caliburn finds the view model of an item template's button).
                object target = null;
                MethodInfo method = null;
                for (DependencyObject d = _element; d != null && method == null; d = Parent(d))
                {
                    target = (d as FrameworkElement)?.DataContext;
                    method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.Name == _methodName && m.GetParameters().Length == _arguments.Length);
                }

                if (method == null)
                {
                    // When no data context has the method, this stub returns silently, unlike
                    // Caliburn, which throws when no target is found.
                    return;
                }

                var guard = target.GetType().GetProperty("Can" + _methodName);
                // The guard is only read when the event fires here; Caliburn also disables the
                // element while the guard is false.
                if (guard?.PropertyType == typeof(bool) && !(bool)guard.GetValue(target))
                {
                    return;
                }

                var values = _arguments.Select(argument => Resolve(argument, eventArgs)).ToArray();

                if (method.Invoke(target, values) is Task task)
                {
                    task.ContinueWith(t => LogManager.GetLog(typeof(Message)).Error(t.Exception),
                        TaskContinuationOptions.OnlyOnFaulted);
                }
            }

            private static DependencyObject Parent(DependencyObject d)
            {
                return d is Visual || d is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d)
                    : LogicalTreeHelper.GetParent(d);
            }

            private object Resolve(string argument, object eventArgs)
            {
                // Only $dataContext and $eventArgs resolve in this stub; Caliburn also accepts
                // others such as $source and literal values.
                return argument.Equals("$dataContext", StringComparison.OrdinalIgnoreCase)
                    ? _element.DataContext
                    : argument.Equals("$eventArgs", StringComparison.OrdinalIgnoreCase)
                    ? eventArgs
                    : throw new NotSupportedException($"Argument {argument} is not passed by the views.");
            }
        }
    }
}
