/*
 * Declares an empty type that has only a parameterless constructor.
 */
using Calvanex.Reporting.Orl.Expressions;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class NullValue
    {
        public NullValue()
        {
        }
    }
}
