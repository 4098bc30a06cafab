/*
 * Contract for a change-notifying object whose own properties and methods can be bound by name to
 * members of other notifying view models or to a collection's changes, with an optional value
 * converter and extra call arguments.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Ralrarex.Common.ViewModels.ItemBindableBase
{
    public interface IItemBindable : INotifyPropertyChanged
    {
        /// <summary>
        /// Members are addressed by name strings, so renaming a property or method does not update
        /// these calls.
        /// </summary>
        void BindProperties(String selfPropertyName, INotifyPropertyChanged boundViewModel, String boundPropertyName, Func<Object, Object> converter = null);

        void BindMethods(String selfMethodName, INotifyPropertyChanged boundViewModel, String boundMethodName, params object[] parameters);

        void BindMethodToProperty(string selfMethodName, INotifyPropertyChanged boundViewModel, string boundPropertyName, params object[] parameters);

        void BindMethodToCollection(string selfMethodName, INotifyCollectionChanged boundCollection);

        void BindMethodToPropertyWithParameter(string selfMethodName, INotifyPropertyChanged boundViewModel, string boundPropertyName);
    }


}
