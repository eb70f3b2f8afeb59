/*
 * Holds a named input with one value and a list of values; equality and hashing depend only on
 * Name.
 */
using System;
using System.Collections.Generic;

namespace EVVOZO.Commander.Dialogs.BoardConfig
{
  public class CmdInputData
  {
    public string Name { get; set; }

    public string Value { get; set; }

    public List<string> Values { get; set; }

    public override Boolean Equals(Object rhs)
    {
      CmdInputData compare = rhs as CmdInputData;

      // An instance with a null Name never compares equal, not even to itself.
      return (compare != null && Name != null && compare.Name == Name);
    }

    public override int GetHashCode()
    {
      // A null Name falls back to the default object hash.
      return Name != null ? Name.GetHashCode() : base.GetHashCode();
    }
  }
}
