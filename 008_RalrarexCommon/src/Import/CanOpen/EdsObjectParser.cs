/*
 * Builds EdsObject and EdsSubObject instances from a section's key lines and writes an object with
 * its sub-objects back as sections. Both parse methods share Fill, which reads the keys every
 * object has and stops there for arrays and records. Otherwise it reads the data type first, so
 * that limits and values are parsed as the matching .NET type. Serialize writes the object's
 * section, named by its four-digit hexadecimal index, then one section for each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes the section of an object ("[1018]") and of its sub-objects ("[1018sub1]", the
/// sub-index in hexadecimal). An object without an object type is a variable.
/// </summary>
public class EdsObjectParser : IEdsObjectParser
{
    public IEdsSubObject ParseSubObject(IEdsObject parent, int subIndex, IEnumerable<KeyValuePair<string, string>> properties)
    {
        var subObject = new EdsSubObject(parent, subIndex);
        // The properties are listed once, since Fill looks up many keys in them.
        Fill(subObject, properties.ToList());
        return subObject;
    }

    public IEdsObject ParseObject(int index, IEnumerable<KeyValuePair<string, string>> properties)
    {
        var edsObject = new EdsObject(index);
        Fill(edsObject, properties.ToList());
        return edsObject;
    }

    public string Serialize(IEdsObject edsObject)
    {
        // Index 0x1018 gives section 1018, and an item with sub-index 10 gives 1018subA, with no
        // leading zeros.
        var text = new StringBuilder(SerializeOne($"{edsObject.Index:X4}", edsObject));
        foreach (var item in edsObject.Items)
        {
            text.Append(SerializeOne($"{edsObject.Index:X4}sub{item.SubIndex:X}", item));
        }

        return text.ToString();
    }

    private static void Fill(EdsObject edsObject, List<KeyValuePair<string, string>> properties)
    {
        edsObject.ParameterName = properties.Find(EdsObjectKeys.ParameterName);
        var objectType = properties.FindUInt(EdsObjectKeys.ObjectType);
        // A missing or zero ObjectType counts as a variable; any other number is cast to
        // ObjectType without a check on its value.
        edsObject.ObjectType = objectType == 0 ? ObjectType.Variable : (ObjectType)objectType;
        edsObject.SubNumber = properties.FindUInt(EdsObjectKeys.SubNumber);
        edsObject.ObjFlags = (ObjFlags)properties.FindUInt(EdsObjectKeys.ObjFlags);
        // Arrays and records keep only name, object type, sub-number and flags from their own
        // section.
        if (edsObject.ObjectType is ObjectType.Array or ObjectType.Record)
        {
            return;
        }

        // This must come before the values below: the DataType setter sets SystemType, and Value
        // parses by both.
        edsObject.DataType = (DataType)properties.FindUInt(EdsObjectKeys.DataType);
        var accessType = properties.Find(EdsObjectKeys.AccessType)?.Trim() ?? string.Empty;
        // The access text is matched against each AccessType's serialization key, ignoring case,
        // and no match gives the enum's default value.
        edsObject.AccessType = EnumUtils.GetEnumValues<AccessType>().FirstOrDefault(a =>
            string.Equals(EnumUtils.GetCustomAttribute<SerializationKeyAttribute>(a).Key, accessType, StringComparison.OrdinalIgnoreCase));
        edsObject.PdoMapping = properties.FindBool(EdsObjectKeys.PdoMapping);
        edsObject.LowLimit = Value(edsObject, properties.Find(EdsObjectKeys.LowLimit), out _);
        edsObject.HighLimit = Value(edsObject, properties.Find(EdsObjectKeys.HighLimit), out _);
        // Only the default value keeps the function that EdsValues.Parse hands back; for the
        // limits and the parameter value it is discarded.
        edsObject.DefaultValue = Value(edsObject, properties.Find(EdsObjectKeys.DefaultValue), out var function);
        edsObject.DefaultValueFunction = function;
        edsObject.ParameterValue = Value(edsObject, properties.Find(EdsObjectKeys.ParameterValue), out _);
    }

    private static object Value(IEdsObject edsObject, string text, out IValueFunction function)
    {
        // Blank text is passed as null, so a key holding only spaces counts as missing.
        return EdsValues.Parse(string.IsNullOrWhiteSpace(text) ? null : text, edsObject.DataType, edsObject.SystemType, out function);
    }

    private static string SerializeOne(string sectionName, IEdsObject edsObject)
    {
        // Arrays and records get only name, object type and sub-number, matching what Fill reads
        // for them.
        if (edsObject.ObjectType is ObjectType.Array or ObjectType.Record)
        {
            return EdsValues.WriteSection(sectionName, (EdsObjectKeys.ParameterName, edsObject.ParameterName),
                (EdsObjectKeys.ObjectType, $"0x{(int)edsObject.ObjectType:X}"), (EdsObjectKeys.SubNumber, $"0x{edsObject.SubNumber:X}"));
        }

        // The data type is written as four hexadecimal digits, so 7 becomes 0x0007. An access type
        // with no serialization key gives null through ?., and an ObjFlags of 0 is passed as null.
        return EdsValues.WriteSection(sectionName,
            (EdsObjectKeys.ParameterName, edsObject.ParameterName),
            (EdsObjectKeys.ObjectType, $"0x{(int)edsObject.ObjectType:X}"),
            (EdsObjectKeys.DataType, $"0x{(int)edsObject.DataType:X4}"),
            (EdsObjectKeys.AccessType, EnumUtils.GetCustomAttribute<SerializationKeyAttribute>(edsObject.AccessType)?.Key),
            (EdsObjectKeys.LowLimit, EdsValues.Format(edsObject.LowLimit)),
            (EdsObjectKeys.HighLimit, EdsValues.Format(edsObject.HighLimit)),
            (EdsObjectKeys.DefaultValue, EdsValues.Format(edsObject.DefaultValue, edsObject.DefaultValueFunction)),
            (EdsObjectKeys.ParameterValue, EdsValues.Format(edsObject.ParameterValue)),
            (EdsObjectKeys.PdoMapping, edsObject.PdoMapping ? 1 : 0),
            (EdsObjectKeys.ObjFlags, edsObject.ObjFlags == 0 ? null : $"0x{(int)edsObject.ObjFlags:X}"));
    }
}
