/*
 * Counts empty subscription slots, optionally limited to given course codes when courses is not
 * null.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IEmptySlotsBySubscriptionService
    {
        int GetEmptySlotsCount(IEnumerable<string> courses = null);
    }
}
