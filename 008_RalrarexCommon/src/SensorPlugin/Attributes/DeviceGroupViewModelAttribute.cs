using System;

namespace Ralrarex.Common.SensorPlugin.Attributes
{
    /// <summary>
    /// Marks a group view model with the device model it shows and the documents it belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DeviceGroupViewModelAttribute : Attribute
    {
        public DeviceGroupViewModelAttribute(Type deviceModelType, params Type[] documentTypes)
        {
            DeviceModelType = deviceModelType;
            DocumentTypes = documentTypes;
        }

        public Type DeviceModelType { get; }

        public Type[] DocumentTypes { get; }
    }
}
