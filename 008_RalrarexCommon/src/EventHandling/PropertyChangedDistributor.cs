/*
 * Routes one source's PropertyChanged notifications to actions registered per property name, each
 * optionally gated by a condition; matching actions run in registration order until Dispose
 * detaches from the source and drops them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Ralrarex.Common.EventHandling
{
    /// <summary>
    /// Listens to one object's PropertyChanged and calls the actions added for the changed
    /// property, in the order they were added. Dispose stops listening.
    /// </summary>
    public sealed class PropertyChangedDistributor : IDisposable
    {
        private readonly INotifyPropertyChanged _source;
        private readonly List<(string PropertyName, Func<bool> Condition, Action Action)> _handlers =
            new List<(string, Func<bool>, Action)>();

        public PropertyChangedDistributor(INotifyPropertyChanged source)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            _source.PropertyChanged += Source_PropertyChanged;
        }

        public void Add(string propertyName, Action action)
        {
            Add(propertyName, null, action);
        }

        /// <summary>
        /// The action runs only while the condition holds.
        /// </summary>
        public void Add(string propertyName, Func<bool> condition, Action action)
        {
            // Duplicates are kept and each runs; a handler added under a null name fires only for
            // events whose PropertyName is null.
            _handlers.Add((propertyName, condition, action));
        }

        public void Add<T>(Expression<Func<T>> property, Action action)
        {
            // For example, () => Title registers "Title"; a body that is not a member access, such
            // as a method call, throws ArgumentException.
            var member = property.Body as MemberExpression
                ?? throw new ArgumentException("The expression must name a property.", nameof(property));
            Add(member.Member.Name, null, action);
        }

        public void Dispose()
        {
            _source.PropertyChanged -= Source_PropertyChanged;
            _handlers.Clear();
        }

        private void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Iterates a snapshot, so an action may call Add or Dispose mid-pass; handlers added
            // or cleared then still follow this pass's snapshot.
            foreach (var handler in _handlers.ToArray())
            {
                if (handler.PropertyName == e.PropertyName && (handler.Condition == null || handler.Condition()))
                {
                    handler.Action();
                }
            }
        }
    }
}
