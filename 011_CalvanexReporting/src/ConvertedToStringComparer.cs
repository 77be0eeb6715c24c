/*
 * Orders values by their string forms with string.Compare, so 10 sorts before 9 and null compares
 * as an empty string.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
  internal class ConvertedToStringComparer<T> : IComparer<T>
  {
    public int Compare(T x, T y)
    {
      return string.Compare(Convert.ToString((object)x), Convert.ToString((object)y));
    }
  }
}
