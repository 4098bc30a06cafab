using System;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Base of the description parts that can be frozen: once frozen, a setter throws, so a description
/// the EDS manager keeps is changed only through a clone.
/// </summary>
public abstract class Freezable : IFreezable
{
    public bool IsFrozen { get; private set; }

    public virtual void Freeze()
    {
        IsFrozen = true;
    }

    /// <summary>
    /// A shallow, unfrozen copy.
    /// </summary>
    protected T CloneUnfrozen<T>() where T : Freezable
    {
        var clone = (T)MemberwiseClone();
        clone.IsFrozen = false;
        return clone;
    }

    protected void Set<T>(ref T field, T value)
    {
        if (IsFrozen)
        {
            throw new InvalidOperationException($"{GetType().Name} is frozen; change a clone of it.");
        }

        field = value;
    }
}
