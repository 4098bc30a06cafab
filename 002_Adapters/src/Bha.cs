/*
 * Turns lightweight metadata descriptions of types into runtime Type objects. MetadataItem holds a
 * name and a packed token whose top byte is the table kind and whose low 24 bits are the row.
 * MethodItem and EntryRecord add flags and extra fields. TypeResolver walks a ParameterSlot
 * recursively: plain slots resolve by token against this assembly's manifest module or by name,
 * and composite slots (generic instances, arrays, by-ref, pointers) resolve their element first
 * and then wrap it. Generic parameters need a descriptor whose Method supplies the actual type
 * arguments.
 */
using System;
using System.Reflection;

internal class MethodItem : MetadataItem
{
	public MethodFlags Attributes;

	public ParameterSlot[] Parameters;

	public ParameterSlot[] Members;

	public ParameterSlot Owner;

	/// <summary>
	/// Hides the integer Token of MetadataItem with a bool. Through a MethodItem reference it reads
	/// and writes only the StatusChecked bit of Attributes, so the base token stays as it was.
	/// </summary>
	public new bool Token
	{
		get
		{
			return (Attributes & MethodFlags.StatusChecked) == MethodFlags.StatusChecked;
		}
		set
		{
			if (value)
			{
				Attributes |= MethodFlags.StatusChecked;
			}
			else
			{
				Attributes &= ~MethodFlags.StatusChecked;
			}
		}
	}

	public new bool TableKind
	{
		get
		{
			return (Attributes & MethodFlags.Encoded) == MethodFlags.Encoded;
		}
		set
		{
			if (value)
			{
				Attributes |= MethodFlags.Encoded;
			}
			else
			{
				Attributes &= ~MethodFlags.Encoded;
			}
		}
	}

	public MethodItem(string path)
		: base(path)
	{
	}
}

internal class MetadataItem
{
	private string Path;

	public ParameterSlot Declaring;

	private int Protocol;

	public int Token
	{
		get
		{
			return Protocol;
		}
		set
		{
			Protocol = value;
		}
	}

	/// <summary>
	/// Example: a token of 0x06000012 gives a TableKind of 6 and a RowIndex of 0x12, which is 18.
	/// </summary>
	public int TableKind => Token >> 24;

	public int RowIndex => Token & 0xFFFFFF;

	public virtual string Name
	{
		get
		{
			return Path;
		}
		set
		{
			Path = value;
		}
	}

	public MetadataItem()
	{
		Path = "";
	}

	public MetadataItem(string path)
	{
		Path = path;
	}
}

internal class EntryRecord
{
	private int Magic;

	private string Tag;

	private byte[] Crc;

	private bool Echo;

	private bool Test;

	private string NamespaceValue;

	private byte KindValue;

	public int Size
	{
		get
		{
			return Magic;
		}
		set
		{
			Magic = value;
		}
	}

	public string Label
	{
		get
		{
			return Tag;
		}
		set
		{
			Tag = value;
		}
	}

	public byte[] Data
	{
		get
		{
			return Crc;
		}
		set
		{
			Crc = value;
		}
	}

	public bool IsPublic
	{
		get
		{
			return Echo;
		}
		set
		{
			Echo = value;
		}
	}

	public bool IsExported
	{
		get
		{
			return Test;
		}
		set
		{
			Test = value;
		}
	}

	public bool HasData
	{
		get
		{
			// Depends only on Kind, not on Data, so it is true for any nonzero Kind even when Data
			// is null.
			return Kind != 0;
		}
	}

	public string Namespace
	{
		get
		{
			return NamespaceValue;
		}
		set
		{
			NamespaceValue = value;
		}
	}

	public byte Kind
	{
		get
		{
			return KindValue;
		}
		set
		{
			KindValue = value;
		}
	}
}

internal sealed class TypeResolver
{
	private static Module g;

	private static ModuleHandle h;

	/// <summary>
	/// Requests for this assembly's exact full name are answered with the assembly itself. The
	/// cached manifest module handle is what nonzero tokens are resolved against.
	/// </summary>
	static TypeResolver()
	{
		AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
		g = typeof(TypeResolver).Assembly.ManifestModule;
		h = g.ModuleHandle;
	}

	internal static Type ResolveType(ParameterSlot slot, MethodDescriptor descriptor = null)
	{
		Type type = null;
		// A Kind of 0 marks a plain type reference. A zero token falls back to a name lookup, and
		// any other token is resolved in this module.
		if ((int)slot.Kind == 0)
		{
			if (((MetadataItem)slot).Token == 0)
			{
				type = ResolveNamedType(slot);
			}
			else
			{
				type = Type.GetTypeFromHandle(h.ResolveTypeHandle(((MetadataItem)slot).Token));
			}
		}
		else if (slot.IsGenericInstance)
		{
			GenericTypeSpec spec = (GenericTypeSpec)(object)slot;
			// The arguments share the same descriptor, so generic parameters nested inside them
			// resolve against the same method.
			type = ResolveType(spec.Element, descriptor).MakeGenericType(ResolveTypes(spec.Arguments, descriptor));
		}
		else if (slot.IsGenericParameter)
		{
			// Generic parameters cannot be resolved without a method context, so the call fails
			// here instead of returning null.
			if (descriptor == null || (object)descriptor.Method == null)
			{
				throw new InvalidOperationException(string.Format("babel e8 {0}", slot.FullName));
			}
			GenericParameter parameter = (GenericParameter)(object)slot;
			// The owner chooses the source: a type owner indexes the declaring type's generic
			// arguments, and a method owner indexes the method's own. Any other owner leaves type
			// null.
			if (parameter.Owner is ParameterSlot)
			{
				type = descriptor.Method.DeclaringType.GetGenericArguments()[parameter.Position];
			}
			else if (parameter.Owner is MethodItem)
			{
				type = descriptor.Method.GetGenericArguments()[parameter.Position];
			}
		}
		else if (slot.IsArray)
		{
			ArrayType arrayType = (ArrayType)(object)slot;
			type = ResolveType(arrayType.Element, descriptor);
			// Rank 0 or 1 uses MakeArrayType(), which gives a vector such as int[].
			// MakeArrayType(1) would instead give a multidimensional rank-1 array.
			if (arrayType.Rank <= 1)
			{
				type = type.MakeArrayType();
			}
			else
			{
				type = type.MakeArrayType(arrayType.Rank);
			}
		}
		else if (slot.IsByRef)
		{
			type = ResolveType(((ByRefType)(object)slot).Element, descriptor).MakeByRefType();
		}
		else if (slot.IsPointer)
		{
			type = ResolveType(((PointerType)(object)slot).Element, descriptor).MakePointerType();
		}
		// Null when the slot matches none of the branches above.
		return type;
	}

	internal static Type ResolveNamedType(ParameterSlot slot)
	{
		// FullName is tried first, then Name. If both fail, the call throws, except when the name
		// is "<Module>", which returns null.
		Type type = Type.GetType(slot.FullName);
		if (type == null)
		{
			type = Type.GetType(slot.Name);
			if (type == null && slot.Name != "<Module>")
			{
				throw new InvalidOperationException(string.Format("babel e9 {0}", slot.FullName));
			}
		}
		return type;
	}

	internal static Type[] ResolveTypes(ParameterSlot[] slots, MethodDescriptor descriptor = null)
	{
		Type[] types = new Type[slots.Length];
		for (int i = 0; i < slots.Length; i++)
		{
			types[i] = ResolveType(slots[i], descriptor);
		}
		return types;
	}

	internal static RuntimeTypeHandle[] GetTypeHandles(Type[] types)
	{
		RuntimeTypeHandle[] handles = new RuntimeTypeHandle[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			handles[i] = types[i].TypeHandle;
		}
		return handles;
	}

	private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
	{
		Assembly assemblyToResolve = typeof(TypeResolver).Assembly;
		// Any other name returns null, so other handlers and the default probing still get a
		// chance.
		if (args.Name == assemblyToResolve.FullName)
		{
			return assemblyToResolve;
		}
		return null;
	}
}
