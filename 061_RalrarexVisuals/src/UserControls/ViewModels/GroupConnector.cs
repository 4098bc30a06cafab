using System;
using System.Linq;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    /// <summary>
    /// Joins a side pane group and the document that is shown: where one of them is
    /// <see cref="IGroupAware{TInterface}"/> of an interface that the other implements, it is handed
    /// the other on Connect and lets go of it on Disconnect.
    /// </summary>
    public static class GroupConnector
    {
        public static void Connect(object group, object document)
        {
            Call(group, document, nameof(IGroupAware<object>.Attach));
            Call(document, group, nameof(IGroupAware<object>.Attach));
        }

        public static void Disconnect(object group, object document)
        {
            Call(group, document, nameof(IGroupAware<object>.Detach));
            Call(document, group, nameof(IGroupAware<object>.Detach));
        }

        private static void Call(object aware, object instance, string methodName)
        {
            if (aware is not IGroupAware || instance is null)
            {
                return;
            }

            var interfaces = aware.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IGroupAware<>));
            foreach (var groupAware in interfaces)
            {
                var instanceType = groupAware.GetGenericArguments()[0];
                if (instanceType.IsInstanceOfType(instance))
                {
                    groupAware.GetMethod(methodName)!.Invoke(aware, new[] { instance });
                }
            }
        }
    }
}
