namespace Calvanex.Reporting.Orl.Expressions
{
    // Необходимо для того, чтобы можно было использоваться magic в if при формировании условного выражения
    public class NullValue
    {
        /// <summary>
        /// IfStatement yields null for the cell when any argument is of this type.
        /// </summary>
        public NullValue()
        {
        }
    }
}
