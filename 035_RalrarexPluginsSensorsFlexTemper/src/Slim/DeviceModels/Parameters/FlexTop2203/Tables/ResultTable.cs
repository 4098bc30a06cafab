/*
 * Holds a table as parallel ushort Input and Output arrays, plus two 31-entry integer arrays.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;

public class ResultTable
{
    public ushort[] Input;
    public ushort[] Output;
    public int[] T = new int[31];
    public int[] Ro = new int[31];
}
