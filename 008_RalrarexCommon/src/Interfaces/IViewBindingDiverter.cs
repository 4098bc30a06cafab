/*
 * Pairs a source type with a target type for redirecting view binding.
 */
using System;

namespace Ralrarex.Common.Interfaces
{
    public interface IViewBindingDiverter
    {
        Type From { get; }
        Type To { get; }
    }
}
