/*
 * Freeze switch for models; IsFrozen tells whether the object is frozen.
 */
namespace Ralrarex.Common.Import.CanOpen;

public interface IFreezable
{
    bool IsFrozen {get;}
    void Freeze();
}
