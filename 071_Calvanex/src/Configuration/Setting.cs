/*
 * Stored setting row: Id is the config key, and Value is the serialized text.
 */
using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Configuration
{
  public class Setting : Entity<string>
  {
    public virtual string Type { get; set; }

    public virtual string Value { get; set; }
  }
}
