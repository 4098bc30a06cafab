/*
 * Lists, from the highest bit down, where each bit of an element sits in the process data octets.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Visuals.Utils.ProcessDataViewer;

public class OctetUsage
{
    public OctetUsage(int maxOctets, int objectSize, int offSet)
    {
        // Bit offsets are counted from the end of the data. With maxOctets 1, bit 13 gives octet 1
        // - 13/8 = 0, and bit 3 gives octet 1.
        for (var index = offSet + objectSize - 1; index >= offSet; index--)
        {
            ElementBitDescriptions.Add(
                new ElementBitDescription(Math.Max(maxOctets - index / 8, 0), index, index - offSet));
        }
    }

    public List<ElementBitDescription> ElementBitDescriptions { get; } = [];
}
