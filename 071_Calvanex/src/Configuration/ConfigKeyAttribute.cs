/*
 * Marks a settings property and gives the key under which Config stores it; Config skips
 * properties without it.
 */
using System;

namespace Calvanex.Configuration
{
  [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
  public class ConfigKeyAttribute : Attribute
  {
    public ConfigKeyAttribute(string key)
    {
      Key = key;
    }

    public string Key { get; private set; }
  }
}
