/*
 * Marks a class as loadable and storable by Config, which throws for classes without it.
 */
using System;

namespace Calvanex.Configuration
{
  [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
  public class SettingsContainerAttribute : Attribute
  {
  }
}
