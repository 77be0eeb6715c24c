/*
 * Contracts for moving the next date of an employee's profiles, and for a bulk store of employees
 * with their profiles. Three single requests inherit EmployeeId and NextDate from
 * ShiftProfilesBase and differ only in how the profiles are picked: by profile name, by position,
 * or by profile result id. Their responses return the affected ProfileResult, or an array of them
 * for a position. The bulk request instead carries a collection of EmployeeDto records and an
 * optional ShiftToDate, and its response reports failures as a count with messages.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.KnowledgeControl.Shift
{
    /// <summary>
    /// POST api/knowledge-control/shift/profile: moves the next date of an employee's profile, named.
    /// </summary>
    public interface IShiftProfileByName
    {
        ShiftProfileByNameResponse Post(ShiftProfileByName request);
    }

    /// <summary>
    /// POST api/knowledge-control/shift/position: moves the next date of the profiles of a position.
    /// </summary>
    public interface IShiftProfilesByPosition
    {
        ShiftProfilesByPositionResponse Post(ShiftProfilesByPosition request);
    }

    /// <summary>
    /// POST api/knowledge-control/shift/profile-result: moves the next date of one profile result.
    /// </summary>
    public interface IShiftProfileResultById
    {
        ShiftProfileResultByIdResponse Post(ShiftProfileResultById request);
    }

    /// <summary>
    /// POST api/knowledge-control/shift/profiles-by-names: stores many employees with their profiles.
    /// </summary>
    public interface IBulkShiftProfilesByNames
    {
        BulkShiftProfilesByNamesResponse Post(BulkShiftProfilesByNames request);
    }

    /// <summary>
    /// Abstract, so only the three concrete requests are sent. NextDate is not nullable, so every
    /// shift names a target date.
    /// </summary>
    public abstract class ShiftProfilesBase
    {
        public Guid EmployeeId { get; set; }

        public DateTime NextDate { get; set; }
    }

    public class ShiftProfileByName : ShiftProfilesBase
    {
        public string ProfileName { get; set; }
    }

    public class ShiftProfilesByPosition : ShiftProfilesBase
    {
        public string Position { get; set; }
    }

    public class ShiftProfileResultById : ShiftProfilesBase
    {
        public int ProfileResultId { get; set; }

        public bool AutoUpdateToNewerProfileResult { get; set; }
    }

    public class ProfileResult
    {
        public int ProfileResultId { get; set; }

        public bool IsPrimary { get; set; }
    }

    public class ShiftProfileByNameResponse
    {
        public ProfileResult ProfileResult { get; set; }
    }

    public class ShiftProfilesByPositionResponse
    {
        /// <summary>
        /// An array, since a position request may touch several profile results.
        /// </summary>
        public ProfileResult[] ProfileResults { get; set; }
    }

    public class ShiftProfileResultByIdResponse
    {
        public ProfileResult ProfileResult { get; set; }
    }

    public class EmployeeDto
    {
        public Guid Id { get; set; }

        public string Company { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string ThirdName { get; set; }

        public string Number { get; set; }

        public string Group { get; set; }

        public string Email { get; set; }

        public DateTime? Birthday { get; set; }

        /// <summary>
        /// The profile lists hold integer ids, kept apart as ordinary, unscheduled and profession
        /// profiles.
        /// </summary>
        public List<int> WorkerProfilesWithoutProfessionProfiles { get; set; }

        public List<int> WorkerUnscheduledProfilesWithoutProfessionProfiles { get; set; }

        public List<int> WorkerProfessionProfiles { get; set; }

        public string PrimaryProfessionName { get; set; }

        public bool IsAbsent { get; set; }
    }

    public class BulkShiftProfilesByNames
    {
        /// <summary>
        /// Nullable, unlike NextDate on the single requests, so a bulk request may carry no target
        /// date.
        /// </summary>
        public DateTime? ShiftToDate { get; set; }

        public ICollection<EmployeeDto> Workers { get; set; }
    }

    public class BulkShiftProfilesByNamesResponse
    {
        public int FailedCount { get; set; }

        public List<string> ErrorMessages { get; set; }
    }
}
