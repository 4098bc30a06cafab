/*
 * Typed IGroupAware that attaches and detaches instances of TInterface, contravariant in
 * TInterface.
 */
namespace Ralrarex.Common.Interfaces;

public interface IGroupAware<in TInterface> : IGroupAware
{
    void Attach(TInterface instance);
    void Detach(TInterface instance);
}
