using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Ralrarex.Tests.SensorPlugins
{
    /// <summary>
    /// The smallest IODD of a plugin's sensor: the test device's IODD (Import/TestDevice-IODD1.1.xml)
    /// under the plugin's vendor and device id, with the variables the plugin's model attaches
    /// added and its process data in named as the plugin's signals name it.
    /// </summary>
    internal static class PluginIodd
    {
        public static string Create(int vendorId, int deviceId, string processDataInId, params string[] variables)
        {
            var iodd = File.ReadAllText(TestDeviceIodd());
            iodd = iodd.Replace("vendorId=\"888\"", $"vendorId=\"{vendorId}\"").Replace("deviceId=\"70001\"", $"deviceId=\"{deviceId}\"")
                .Replace("\"PD_In\"", $"\"{processDataInId}\"");
            return iodd.Replace("</VariableCollection>", string.Concat(variables) + "</VariableCollection>");
        }

        /// <summary>
        /// A variable of one simple type (UIntegerT 8 unless given).
        /// </summary>
        public static string Variable(string id, int index, string type = "UIntegerT\" bitLength=\"8", string access = "rw")
            => $"<Variable id=\"{id}\" index=\"{index}\" accessRights=\"{access}\"><Datatype xsi:type=\"{type}\" /><Name textId=\"TI_Setpoint\" /></Variable>";

        /// <summary>
        /// A record of boolean flags at sub-indices 1 to count.
        /// </summary>
        public static string Flags(string id, int index, int count)
            => $"<Variable id=\"{id}\" index=\"{index}\" accessRights=\"rw\"><Datatype xsi:type=\"RecordT\" bitLength=\"16\">"
               + string.Concat(Enumerable.Range(1, count).Select(i =>
                   $"<RecordItem subindex=\"{i}\" bitOffset=\"{16 - i}\"><SimpleDatatype xsi:type=\"BooleanT\" /><Name textId=\"TI_Enable\" /></RecordItem>"))
               + "</Datatype><Name textId=\"TI_Setpoint\" /></Variable>";

        /// <summary>
        /// The detailed device status: two three-byte entries.
        /// </summary>
        public static string DetailedDeviceStatus(int index = 37)
            => $"<Variable id=\"V_DetailedDeviceStatus\" index=\"{index}\" accessRights=\"ro\"><Datatype xsi:type=\"ArrayT\" count=\"2\" subindexAccessSupported=\"false\">"
               + "<SimpleDatatype xsi:type=\"OctetStringT\" fixedLength=\"3\" /></Datatype><Name textId=\"TI_Setpoint\" /></Variable>";

        private static string TestDeviceIodd([CallerFilePath] string source = "")
            => Path.Combine(Path.GetDirectoryName(source)!, "..", "Import", "TestDevice-IODD1.1.xml");
    }
}
