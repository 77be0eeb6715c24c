/*
 * Carries protocol report inputs: a date, a number, a company, an optional commission id and a
 * list of integer attempts, which starts out empty.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
    public class ProtocolModel
    {
        public ProtocolModel()
        {
            Attempts = new List<int>();
        }

        public DateTime Date{get;set;}
        public string Number {get;set;}
        public string Company{get;set;}

        public int? CommissionId{get;set;}

        public IList<int> Attempts { get; private set; }
    }
}
