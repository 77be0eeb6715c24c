/*
 * Reports a bulk-load failure by zero-based column index and one-based line number, passing no
 * message to Exception.
 */
using System;

namespace Calvanex.Domain.LearningCenter.Services
{
    public class EmployeeBulkLoadException: Exception
    {
        public EmployeeBulkLoadException(int col, int row)
        {
            Row = row;
            Column = col;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }
}
