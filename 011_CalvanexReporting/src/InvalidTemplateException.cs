/*
 * Signals a template in a format that cannot be used, with a fixed message.
 */
using System;

namespace Calvanex.Reporting
{
  public class InvalidTemplateException: Exception
  {
    public InvalidTemplateException()
      : base("Wrong template format")
    {
      
    }
  }
}
