/*
 * Produces profile table rows for an employee from a course view model and a show-mode flag.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Profiles
{
    public interface IProfileTableProvider
    {
        IEnumerable<ProfileTableRowModel> FetchProfileTableRows(Guid employeeId, ProfileCourseViewModel model, Boolean showMode);
    }
}
