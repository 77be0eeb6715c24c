/*
 * Covers profile persistence: saving, deleting by int id, and lookup by a nullable id. It also
 * returns all profiles as a composable query and as an indexable list of select items.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Linq;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    using JALNOTIX.Core;
    using Calvanex.Core;
    using Calvanex.Domain.LearningCenter.Entities;
    using JALNOTIX.Core.Services;
    using System.Collections.Generic;
    using System;

    public interface IProfileService
    {
        void Save(Profile profile);
        void Delete(Int32 id);
        /// <summary>
        /// The id is nullable; what a null id returns is up to the implementation.
        /// </summary>
        Profile GetProfile(Int32? id);
        IQueryable<Profile> GetProfiles();
        IList<SelectListItem> GetProfilesList();
    }
}
