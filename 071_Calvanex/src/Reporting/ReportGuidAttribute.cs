/*
 * Attaches a Guid, given as text, to an assembly or class; Guid.Parse throws FormatException when
 * the attribute is instantiated if the text isn't a valid Guid.
 */
using System;
using System.Reflection;

namespace Calvanex.Reporting
{
  [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
  public class ReportGuidAttribute : Attribute
  {
    public ReportGuidAttribute(string guid)
    {
      Guid = System.Guid.Parse(guid);
    }

    public Guid Guid { get; private set; }
  }
}
