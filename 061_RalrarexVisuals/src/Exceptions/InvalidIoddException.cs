/*
 * A serializable exception that carries only a message.
 */
using System;

namespace Ralrarex.Visuals.Exceptions
{
  [Serializable]
  public class InvalidIoddException : Exception
  {
    public InvalidIoddException(string message)
      : base(message)
    { }
  }
}
