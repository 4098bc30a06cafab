/*
 * Generic metadata that holds one instruction of any type T; Info and Value return the same
 * object, which is set once in the constructor.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class FlexInstructionMetaData<T> : IMetaData<T>
    {
        public FlexInstructionMetaData(T flexInstruction)
        {
            Info = flexInstruction;
        }

        public T Info { get; }

        // ReSharper disable once ConvertToAutoProperty
        public T Value => Info;
    }
}
