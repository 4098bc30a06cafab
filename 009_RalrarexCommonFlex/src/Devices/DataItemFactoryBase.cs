/*
 * Base for factories that turn flex device variables into data items: subclasses implement the two
 * Create methods, and the protected helpers build the metadata those items carry.
 * GetGeneralMetaData is the main entry point. It assembles identity, access, string, visibility,
 * bit length and flag metadata, then calls GetVariableAddressInfo for the protocol address and
 * ProcessRange for the value limits. GetVariableAddressInfo chooses a protocol from the variable's
 * runtime type and hands combined variables to per-protocol helpers, which collect one index array
 * per sub-variable. The only shared state is AccessOverride, which is set once at initialization
 * and applied to every variable's access metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.ConfigBus;
using Ralrarex.Common.Flex.DeviceDescription.Cpx;
using Ralrarex.Common.Flex.DeviceDescription.FlexCom;
using Ralrarex.Common.Flex.DeviceDescription.ModBus;
using Ralrarex.Common.Flex.DeviceDescription.Slim;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

namespace Ralrarex.Common.Flex.Devices;

public abstract class DataItemFactoryBase : IDataItemFactory
{
    public abstract global::Ralrarex.Common.Import.IoLink.DataItem.IDataItem CreateDataItem(
        IFlexVariable variable,
        FlexDeviceDescription deviceDescription);

    public abstract global::Ralrarex.Common.Import.IoLink.DataItem.IDataItem CreateCommandItem(IFlexCommand command);

    /// <summary>
    /// When set, this value replaces each variable's own Access in AccessMetaData. Because it is
    /// init-only, it stays fixed for the factory's lifetime.
    /// </summary>
    public Access? AccessOverride { get; init; }

    /// <summary>
    /// Builds the value range for numeric variables, or returns null. Enumerated States win
    /// outright. Otherwise the bounds start from the bit length, and each explicit limit overrides
    /// its own side. Any type other than Integer, UInteger and Float returns null.
    /// </summary>
    protected Range ProcessRange(IFlexVariable variable)
    {
        switch (variable.Type)
        {
            case DataType.Integer:
            {
                long? low = null;
                long? high = null;
                // States take precedence, so limits and bit length are ignored once States is
                // non-null. Each state value is parsed from its ToString() and dropped if parsing
                // fails. An empty or fully unparseable list therefore still yields an IntegerRange
                // with no items rather than null.
                if (variable.States != null)
                {
                    var items = new List<AbstractValue>();
                    foreach (var val in variable.States)
                    {
                        if (long.TryParse(val.Value.ToString(), out var longval))
                        {
                            items.Add(new IntegerValueItem(longval, val.Name));
                        }
                    }

                    return new IntegerRange(items);
                }

                // The bit length supplies default bounds from RangeHelper, and the explicit limits
                // below may replace either side independently.
                if (variable.BitLength != null)
                {
                    (low, high) = RangeHelper.IntegerRangeFromTypeSize(variable.BitLength.Value);
                }

                if (variable.LowLimit != null)
                {
                    // Convert.ToInt64 throws on a limit that cannot be converted or is out of
                    // range. The float branch differs: it skips an unparseable limit.
                    low = Convert.ToInt64(variable.LowLimit);
                }

                if (variable.HighLimit != null)
                {
                    high = Convert.ToInt64(variable.HighLimit);
                }

                    
                // A range needs both ends. For example, LowLimit 0 and HighLimit 100 with no
                // BitLength yield one "Default" range 0..100, while LowLimit alone with no
                // BitLength returns null.
                if (low != null && high != null)
                {
                    return new IntegerRange(new List<AbstractValue>()
                    {
                        new IntegerValueRange("Default", low.Value, high.Value)
                    });
                }

                return null;
            }
            case DataType.UInteger:
            {
                ulong? low = null;
                ulong? high = null;
                // This branch uses the same precedence as the Integer branch. A negative state
                // value fails ulong.TryParse and is dropped.
                if (variable.States != null)
                {
                    var items = new List<AbstractValue>();
                    foreach (var val in variable.States)
                    {
                        if (ulong.TryParse(val.Value.ToString(), out var longval))
                        {
                            items.Add(new UIntegerValueItem(longval, val.Name));
                        }
                    }

                    return new UIntegerRange(items);
                }

                if (variable.BitLength != null)
                {
                    (low, high) = RangeHelper.UIntegerValueRangeFromTypeSize(variable.BitLength.Value);
                }

                if (variable.LowLimit != null)
                {
                    // Convert.ToUInt64 throws OverflowException for a negative limit.
                    low = Convert.ToUInt64(variable.LowLimit);
                }

                if (variable.HighLimit != null)
                {
                    high = Convert.ToUInt64(variable.HighLimit);
                }

                    
                if (low != null && high != null)
                {
                    return new UIntegerRange(new List<AbstractValue>()
                    {
                        new UIntegerValueRange("Default", low.Value, high.Value)
                    });
                }

                return null;
            }
            case DataType.Float:
            {
                float? low = null;
                float? high = null;
                if (variable.States != null)
                {
                    var items = new List<AbstractValue>();
                    foreach (var val in variable.States)
                    {
                        if (float.TryParse(val.Value.ToString(), out var floatval))
                        {
                            items.Add(new FloatValueItem(floatval, val.Name));
                        }
                    }

                    return new FloatRange(items);
                }

                if (variable.BitLength != null)
                {
                    // If no low or high is set, but bitlength is, we use min/max float values as limits
                    low = float.MinValue;
                    high = float.MaxValue;
                }

                // Limits go through ToString() and float.TryParse with the current culture. An
                // unparseable limit is silently ignored and keeps the bit-length default, so with
                // BitLength set, a bad HighLimit leaves float.MaxValue in place.
                if (variable.LowLimit != null && float.TryParse(variable.LowLimit.ToString(), out var lowF))
                {
                    low = lowF;
                }

                if (variable.HighLimit != null && float.TryParse(variable.HighLimit.ToString(), out var highF))
                {
                    high = highF;
                }

                
                if (low != null && high != null)
                {
                    return new FloatRange(new List<AbstractValue>()
                    {
                        new FloatValueRange("Default", low.Value, high.Value)
                    });
                }
                
                return null;
            }
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps a variable to its protocol and address indices. Cases are tested in order, so a type
    /// matching ICpxVariable is treated as CPX before any later case is checked. Sub-variables,
    /// cyclic ConfigBus composites and a null variable get an empty VariableAddressInfo, and
    /// unlisted types throw NotSupportedException.
    /// </summary>
    protected VariableAddressInfoMetaData GetVariableAddressInfo(IFlexVariable flexVariable)
    {
        if (flexVariable == null)
        {
            return new VariableAddressInfoMetaData(new VariableAddressInfo());
        }

        object index;
        FlexProtocolType protocolType;

        switch (flexVariable)
        {
            case ICpxVariable cpxVariable:
                protocolType = FlexProtocolType.Cpx;
                index = cpxVariable.CommandId;
                break;
            case ConfigBusVariable configBusVariable:
                protocolType = FlexProtocolType.ConfigBus;
                index = configBusVariable.SlotIndex;
                break;
            case ConfigBusSubVariable:
                return new VariableAddressInfoMetaData(new VariableAddressInfo());
            case ConfigBusCompositeVariable cbCompositeVariable:
                // A cyclically updated ConfigBus composite gets no address at all, whereas the
                // non-cyclic form is addressed by its Index.
                if (cbCompositeVariable.CyclicUpdate)
                {
                    return new VariableAddressInfoMetaData(new VariableAddressInfo());
                }

                protocolType = FlexProtocolType.ConfigBus;
                index = cbCompositeVariable.Index;
                break;
            case FlexComVariable flexComVariable:
            {
                protocolType = FlexProtocolType.FlexCom;
                index = flexComVariable.Address;
                break;
            }
            case FlexComSubVariable:
                return new VariableAddressInfoMetaData(new VariableAddressInfo());
            case FlexComCompositeVariable flexComCompositeVariable:
            {
                protocolType = FlexProtocolType.FlexCom;
                index = flexComCompositeVariable.Address;
                break;
            }
            // Combined variables carry one index array per sub-variable instead of a single
            // address.
            case FlexComCombinedVariable flexComCombinedVariable:
                return GetFlexComCombinedVariablesAddressInfo(flexComCombinedVariable.SubVariables);
            case ModBusVariable modBusVariable:
            {
                return GetModBusVariableAddressInfo(modBusVariable.FunctionCode, modBusVariable.SubFunctionCode); 
            }
            case ModBusHoldingRegisterVariable modBusHoldingRegisterVariable:
            {
                return GetModBusVariableAddressInfo(
                    functionCode: modBusHoldingRegisterVariable.FunctionCode,
                    subFunctionCode: modBusHoldingRegisterVariable.SubFunctionCode);
            }
            case ModBusInputRegisterVariable modBusInputRegisterVariable:
            {
                return GetModBusVariableAddressInfo(
                    functionCode: modBusInputRegisterVariable.FunctionCode,
                    subFunctionCode: modBusInputRegisterVariable.SubFunctionCode);
            }
            case ModBusCombinedVariable modBusCombinedVariable:
                return GetModBusCombinedVariablesAddressInfo(modBusCombinedVariable.SubVariables);
            case SlimVariable slimVariable:
                protocolType = FlexProtocolType.Slim;
                index = slimVariable.Address;
                break;
            case SlimSubVariable:
                return new VariableAddressInfoMetaData(new VariableAddressInfo());
            case SlimCombinedVariable slimCombinedVariable:
                return GetSlimCombinedVariablesAddressInfo(slimCombinedVariable.SubVariables);
            case SlimCompositeVariable slimCompositeVariable:
                protocolType = FlexProtocolType.Slim;
                index = slimCompositeVariable.Address;
                break;
            default:
                throw new NotSupportedException("Protocol is not yet supported.");
        }

        // Single-address cases are wrapped as one index array inside a one-element list, so
        // address 5 becomes [[5]].
        var indexInput = new List<object>() { index };
        var indizes = new List<object[]>() { indexInput.ToArray() };

        return new VariableAddressInfoMetaData(new VariableAddressInfo(protocolType, indizes));
    }

    /// <summary>
    /// Collects the metadata shared by all variable kinds. The Id always uses the raw name, while a
    /// Hidden variable's display name gets a "*" prefix: "Speed" becomes Id "Speed" and Name
    /// "*Speed".
    /// </summary>
    protected List<IMetaData> GetGeneralMetaData(IFlexVariable flexVar)
    {
        var visibility = flexVar.Visibility;
        var name = visibility == VariableVisibility.Hidden ? "*" + flexVar.Name : flexVar.Name;

        var varDescription = new List<IMetaData>
        {
            new IdMetaData(flexVar.Name),
            new NameMetaData(name),
            new DataTypeMetaData(flexVar.Type),
            new AccessMetaData(AccessOverride ?? flexVar.Access)
        };

        // String length is in bytes, taken by integer division of BitLength: 80 bits give 10, and
        // 12 bits give 1.
        if (flexVar.Type == DataType.String && flexVar.BitLength != null)
        {
            varDescription.Add(new StringLengthMetaData(flexVar.BitLength.Value / 8));
        }

        if (flexVar.Type == DataType.String)
        {
            varDescription.Add(new StringEncodingMetaData(GetStringEncoding(flexVar.Access)));
        }

        varDescription.Add(new VariableVisibilityMetaData(visibility));
        varDescription.Add(GetVariableAddressInfo(flexVar));

        if (flexVar.BitLength != null)
        {
            varDescription.Add(new BitLengthMetaData(flexVar.BitLength.Value));
        }
        
        if (flexVar.CyclicUpdate) 
        {
            varDescription.Add(new CyclicUpdateMetaData(true));
        }

        if (flexVar.States != null)
        {
            varDescription.Add(new SingleValuesMetaData(flexVar.States));
        }

        // Composite variables stop here, so they get no description, unit, range, deferred-write
        // or flag metadata.
        if (flexVar is IFlexCompositeVariable)
        {
            return varDescription;
        }

        varDescription.Add(new DescriptionMetaData(flexVar.VariableDescription));
        varDescription.Add(new UnitMetaData(new CustomUnit(null, 1, flexVar.Unit.GetDescription(),
            flexVar.Unit.GetTitle())));

        // Range metadata is added only when ProcessRange finds states or both bounds.
        var range = ProcessRange(flexVar);
        if (range != null)
        {
            varDescription.Add(new RangeMetaData(new RangeAdapter(range)));
        }

        // DeferredWriteOrder is recorded only together with the deferred-write flag.
        if (flexVar.DeferredWrite)
        {
            varDescription.Add(new Flex.MetaData.DeferredWriteFlagMetaData());
            varDescription.Add(new Flex.MetaData.DeferredWriteOrderMetaData(flexVar.DeferredWriteOrder));
        }
        
        if (flexVar.IsConfigSuccessfulVariable)
        {
            varDescription.Add(new Flex.MetaData.ConfigSuccessfulVariableFlagMetaData());
        }
        
        if (flexVar.IsIdentityVariable)
        {
            varDescription.Add(new Flex.MetaData.IsIdentityFlagMetaData());
        }
        
        return varDescription;
    }

    /// <summary>
    /// An Access value of 4 selects Windows-1252, and any other value selects ASCII. The caller
    /// passes the variable's own Access, so AccessOverride plays no part in this choice.
    /// </summary>
    private System.Text.Encoding GetStringEncoding(global::Ralrarex.Common.Import.DataItem.Access access)
    {
        const global::Ralrarex.Common.Import.DataItem.Access windows1252EncodingFlag =
            (global::Ralrarex.Common.Import.DataItem.Access)4;

        // Encoding.GetEncoding("Windows-1252") needs the code pages provider registered on .NET 8
        // (the program's start registers it) and throws otherwise.
        return access == windows1252EncodingFlag
            ? System.Text.Encoding.GetEncoding("Windows-1252")
            : System.Text.Encoding.ASCII;
    }

    /// <summary>
    /// OfType keeps only SlimSubVariable entries, skipping other types and nulls, and each kept
    /// entry contributes a one-element array [Address]. An empty list gives Slim info with no
    /// indices.
    /// </summary>
    private static VariableAddressInfoMetaData GetSlimCombinedVariablesAddressInfo(
        List<IFlexSubVariable> subVariables)
    {
        var subVariableAddressInfos = subVariables
            .OfType<SlimSubVariable>()
            .Select(slimSubVariable => new object[] { slimSubVariable.Address })
            .ToList();
        
        return new VariableAddressInfoMetaData(new VariableAddressInfo(FlexProtocolType.Slim, subVariableAddressInfos));
    }

    /// <summary>
    /// Follows the same shape for FlexCom combined variables, where only FlexComVariable
    /// sub-variables contribute an address.
    /// </summary>
    private static VariableAddressInfoMetaData GetFlexComCombinedVariablesAddressInfo(
        List<IFlexVariable> subVariables)
    {
        var subVariableAddressInfos = subVariables
            .OfType<FlexComVariable>()
            .Select(variable => new object[] { variable.Address })
            .ToList();
        
        return new VariableAddressInfoMetaData(
            new VariableAddressInfo(FlexProtocolType.FlexCom, subVariableAddressInfos));
    }

    /// <summary>
    /// The index array is [functionCode] or [functionCode, subFunctionCode]. For example, code 3
    /// with sub-code 1 gives [[3, 1]], and a null subFunctionCode adds nothing.
    /// </summary>
    private static VariableAddressInfoMetaData GetModBusVariableAddressInfo(byte functionCode,
        byte? subFunctionCode = null)
    {
        var indexInput = new List<object>() { functionCode };

        if (subFunctionCode != null)
        {
            indexInput.Add(subFunctionCode.Value);
        }

        var indizes = new List<object[]>() { indexInput.ToArray() };

        return new VariableAddressInfoMetaData(new VariableAddressInfo(FlexProtocolType.ModBus, indizes));
    }

    /// <summary>
    /// Builds one such array per sub-variable in list order, so two registers with codes 3 and 4
    /// and no sub-codes give [[3], [4]].
    /// </summary>
    private static VariableAddressInfoMetaData GetModBusCombinedVariablesAddressInfo(
        List<IModBusVariable> modBusVariables)
    {
        var indizes = new List<object[]>();

        foreach (var modBusVariable in modBusVariables)
        {
            var indexInput = new List<object>() { modBusVariable.FunctionCode };

            if (modBusVariable.SubFunctionCode != null)
            {
                indexInput.Add(modBusVariable.SubFunctionCode.Value);
            }

            indizes.Add(indexInput.ToArray());
        }

        return new VariableAddressInfoMetaData(new VariableAddressInfo(FlexProtocolType.ModBus, indizes));
    }
}
