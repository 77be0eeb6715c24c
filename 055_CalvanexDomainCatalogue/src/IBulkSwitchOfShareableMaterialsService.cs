/*
 * Switches a batch of materials, given by unique id, to shared in a single call.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue
{
    public interface IBulkSwitchOfShareableMaterialsService
    {
        void Share(ICollection<Guid> materialIds);
    }
}
