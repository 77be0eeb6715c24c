/*
 * Returns the Guids of material questionnaires as a collection.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue
{
    public interface IMaterialQuestionnaireRepository
    {
        ICollection<Guid> GetMaterialsQuestionnaireGuid();
    }
}
