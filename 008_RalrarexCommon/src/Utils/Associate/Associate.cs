using System;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.Utils.Associate
{
    /// <summary>
    /// Builds the conditions that tie a group to the documents it is shown beside (and to the device
    /// models they show).
    /// </summary>
    public static class Associate
    {
        public static IAssociatedCondition WithDoc<TDoc>() => WithDocs(typeof(TDoc));

        public static IAssociatedCondition WithDocs<TDoc1, TDoc2>() => WithDocs(typeof(TDoc1), typeof(TDoc2));

        public static IAssociatedCondition WithDocs<TDoc1, TDoc2, TDoc3>() =>
            WithDocs(typeof(TDoc1), typeof(TDoc2), typeof(TDoc3));

        /// <summary>
        /// True while the document is of one of the types (or derived from one).
        /// </summary>
        public static IAssociatedCondition WithDocs(params Type[] docTypes) => new DocTypeCondition(docTypes);

        /// <summary>
        /// True while the condition holds and the document shows a device model of the type.
        /// </summary>
        public static IAssociatedCondition WhenDeviceModel<TDeviceModel>(IAssociatedCondition condition) =>
            new DeviceModelCondition(condition, model => model is TDeviceModel);

        /// <summary>
        /// True while the condition holds and the document shows a device model of another type.
        /// </summary>
        public static IAssociatedCondition WhenNotDeviceModel<TDeviceModel>(IAssociatedCondition condition) =>
            new DeviceModelCondition(condition, model => model is not TDeviceModel);

        /// <summary>
        /// True while the condition holds and the document's device model has the parameter.
        /// </summary>
        public static IAssociatedCondition WithParameter<TParameter>(IAssociatedCondition condition) where TParameter : IDeviceParameter =>
            new DeviceModelCondition(condition, model => model.HasParameter<TParameter>());

        private class DeviceModelCondition : IAssociatedCondition
        {
            private readonly IAssociatedCondition _condition;
            private readonly Func<IDeviceModel, bool> _holds;

            public DeviceModelCondition(IAssociatedCondition condition, Func<IDeviceModel, bool> holds)
            {
                _condition = condition;
                _holds = holds;
            }

            /// <summary>
            /// The device model is the one the document shows (its DeviceModel).
            /// </summary>
            public bool Evaluate(IItemModelContainer item, object parentViewModel) =>
                _condition.Evaluate(item, parentViewModel) &&
                parentViewModel?.GetType().GetProperty("DeviceModel")?.GetValue(parentViewModel) is IDeviceModel model && _holds(model);
        }

        private class DocTypeCondition : IAssociatedCondition
        {
            private readonly Type[] _docTypes;

            public DocTypeCondition(Type[] docTypes)
            {
                _docTypes = docTypes;
            }

            public bool Evaluate(IItemModelContainer item, object parentViewModel) =>
                _docTypes.Any(type => type.IsInstanceOfType(parentViewModel));
        }
    }
}
