/*
 * Tags a model property with a name string, which cannot be changed after construction.
 */
using System;

namespace Calvanex.Reporting
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ValuePropertyAttribute:Attribute
    {
        public string Name { get; private set; }

        public ValuePropertyAttribute(string name)
        {
            Name = name;
        }
    }
}
