/*
 * Parses a thermocouple data file into a TcSpec. The text is split into tokens that each follow a
 * NUL character. The first seven tokens hold header fields, and an optional block of cold-junction
 * point pairs may follow. After that comes the table of temperature and voltage pairs, which runs
 * up to an X separator. Both LoadFile overloads read the whole text and pass it to the same
 * parser.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;

public static class DatFileLoader
{
    public static TcSpec LoadFile(string fileName)
    {
        string nameContent = File.ReadAllText(fileName);
        return ParseFile(nameContent);
    }

    public static TcSpec LoadFile(Stream stream)
    {
        using (var reader = new StreamReader(stream))
            return ParseFile(reader.ReadToEnd());
    }

    private static TcSpec ParseFile(string content)
    {
        // Each match starts at a NUL and spans word characters, hyphens and dots; the NUL is then
        // removed, leaving the bare token.
        Regex regex = new Regex("\0[\\w\\d-\\.]*\\b"); // read till /0 to skip 0xFF /0
        var parts =
            regex.Matches(content)
            .Select(m => m.Value.Replace("\0",""))
                .ToArray();
        // Tokens 1 to 6 are header fields that are parsed at the end; data starts at token 7.
        int index_next = 7;

        // Two X tokens mean a cold-junction block sits between token 7 and the first X. With only
        // one X there is no such block, and the list stays empty.
        var count_X = parts.Count(v => v.Equals("X"));
        var rcjPointValues = new List<int>();
        if (count_X == 1)
        {
            //missing rcj values (B R N S)
            
        }
        else if (count_X == 2)
        {
            //read rcj values
            for (int i = 7; i < parts.Length; i++)
            {
                if (parts[i].Equals("X")) //X Separator
                    break;
                rcjPointValues.Add(int.Parse(parts[i]));
            }
            // Steps past the X that ends the cold-junction block. The table then starts at 8 plus
            // the block length, so four values put it at 12.
            index_next += 1;
        }

        var rcj_TC_Value_X = ProcessRcjValues(rcjPointValues);

        int rcjTableLength = rcjPointValues.Count();
        
        var tableValues = new List<int>();

        for (int j = index_next+rcjTableLength; j < parts.Length; j++)
        {
            if (parts[j].Equals("X")) //X Separator
                break;
            tableValues.Add(int.Parse(parts[j]));
        }

        var r = ProcessTableValuesAsSpecifiedInDoc(tableValues);
        r.SensorType = parts[1];
        // Invariant culture keeps the dot as the decimal separator whatever the system locale.
        r.BaseAccuracy = double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
        r.Accuracy = double.Parse(parts[3], System.Globalization.CultureInfo.InvariantCulture);
        r.MinTemperature = double.Parse(parts[4], System.Globalization.CultureInfo.InvariantCulture);
        r.MaxTemperature = double.Parse(parts[5], System.Globalization.CultureInfo.InvariantCulture);
        r.MinSpan = double.Parse(parts[6], System.Globalization.CultureInfo.InvariantCulture);
        // Each table point uses two tokens.
        r.Length = tableValues.Count/2;
        r.RcjTable = rcj_TC_Value_X;
        return r;
    }

    /// <summary>
    /// Pairs consecutive values, so [a,b,c,d] becomes (a,b),(c,d).
    /// </summary>
    private static Tuple<int,int>[] ProcessRcjValues(List<int> rcjPointValues)
    {
        var tuples = new Tuple<int, int>[rcjPointValues.Count / 2];
        for (int i = 0; i < rcjPointValues.Count; i += 2)
        {
            tuples[i / 2] = new Tuple<int,int>(rcjPointValues[i], rcjPointValues[i+1]);
        }
        return tuples;
    }

    /// <summary>
    /// Fills at most 500 points of two values each. Every point is stored in T_Temp, T_Volt and Ok
    /// at index n. Every other point, starting with the first, is also copied into Temp and Volt
    /// from index 1. Six values give points 0 to 2, with points 0 and 2 copied to Temp[1] and
    /// Temp[2].
    /// </summary>
    private static TcSpec ProcessTableValuesAsSpecifiedInDoc(List<int> tableValues)
    {
        TcSpec t = new TcSpec();
        int it = 0;
        int n = 0;
        int n2 = 0;
        int n3 = 0;
        n = 0;
        for (; n < 500; ++n)
        {
            if (it >= tableValues.Count)
            {
                break;
            }
            ++n2;
            var value = tableValues[it++];
            t.T_Temp[n] = value;
            if (n2 == 1)
            {
                ++n3;
                t.Temp[n3] = value;
            }
            value = tableValues[it++];
            t.T_Volt[n] = value;
            if (n2 == 1)
            {
                t.Volt[n3] = value;
            }
            t.Ok[n] = true;
            if (n2 == 2)
            {
                n2 = 0;
            }
        }

        return t;
    }

}
