/*
 * Describes one condition as a type name, an untyped argument and an operation name, all held as
 * unvalidated strings or an object.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat
{
    public class Condition
    {
        private string type;
        /// <summary>
        /// Declared as object, so the argument can hold a value of any type, or null.
        /// </summary>
        private object arg;
        private string op;

        public string Type
        {
            get => this.type;
            set => this.type = value;
        }

        public object Arg
        {
            get => this.arg;
            set => this.arg = value;
        }

        public string Operation
        {
            get => this.op;
            set => this.op = value;
        }
    }
}
