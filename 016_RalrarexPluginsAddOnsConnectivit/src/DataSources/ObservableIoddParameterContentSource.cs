using System;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <inheritdoc cref="IoddParameterContentSource" />
    public class ObservableIoddParameterContentSource : IoddParameterContentSource, IObservableContentSource
    {
        private readonly ISensorVariable _variable;

        /// <inheritdoc />
        /// <param name="ioddItem">The source of this types content.</param>
        /// <param name="id">The unique ID of this content.</param>
        /// <param name="fullName">The unique key of this content.</param>
        /// <param name="cyclicUpdateSwitch">A cyclic update instance bound to the provided sensor, specifically for the time of sampling.</param>
        /// <param name="sensor">The sensor this variable belongs to.</param>
        /// <param name="variable">The variable this observable was created for.</param>
        public ObservableIoddParameterContentSource(IIoddParameterViewModel ioddItem,
            string id,
            string fullName,
            ICyclicUpdateSwitch cyclicUpdateSwitch,
            IIoLinkSensor sensor,
            ISensorVariable variable)
            : base(ioddItem, id, fullName, cyclicUpdateSwitch, sensor)
        {
            // Hides the base property with the more specific view-model type; both refer to the
            // same object.
            IoddItem = ioddItem;
            _variable = variable;
            // Overrides the ValueType set by the base constructor, which always used
            // IIoddParameter.
            ValueType = GetValueType();
        }


        /// <summary>
        /// Gets the IODD data, this content was built on.
        /// </summary>
        public new IIoddParameterViewModel IoddItem { get; }

        /// <inheritdoc />
        public ISampledObservable<Sample<TContent>> Sample<TContent>()
        {
            // Each call creates a new observable that starts its own cyclic update; callers must
            // dispose it to stop it.
            return new SampledIoddParameterObservable<TContent>(_variable, CyclicUpdateSwitch);
        }

        /// <inheritdoc />
        public Ralrarex.Common.Interfaces.IObservable<Sample<TContent>> GetObservable<TContent>()
        {
            // Each call subscribes a new handler to the variable; the result must be disposed to
            // detach it.
            return new IoddParameterObservable<TContent>(_variable);
        }

        private Type GetValueType()
        {
            switch (IoddItem.ValueEditor)
            {
                // Order matters if these view-model types inherit from one another: the first
                // matching case wins.
                case ValueEditorViewModel _:
                    return typeof(IIoddParameter);
                case BooleanReadonlyViewModel _:
                    return typeof(IBooleanReadOnlyIoddParameter);
                case FloatReadonlyItemViewModel _:
                case IntegerReadonlyItemViewModel _:
                case UIntegerReadonlyItemViewModel _:
                    return typeof(INumericReadOnlyIoddParameter);
                // Any other editor, including a null one, is treated as a plain read-only
                // parameter.
                default:
                    return typeof(IReadOnlyIoddParameter);
            }
        }
    }
}
