/*
 * Returns preparation states keyed by Guid for a course file and an employee, either across the
 * whole course or within one topic.
 */
using System;
using System.Collections.Generic;


namespace Calvanex.Domain.Catalogue.Content
{
    public interface IPrepareStatesProvider
    {
        IDictionary<Guid, Common.Prepare.PrepareState> GetCourseStates(string courseFileName, Guid employeeId);
        IDictionary<Guid, Common.Prepare.PrepareState> GetTopicStates(string courseFileName, Guid topicId, Guid employeeId);
    }
}
