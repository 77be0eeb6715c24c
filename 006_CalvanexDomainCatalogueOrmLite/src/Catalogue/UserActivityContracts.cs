/*
 * Holds plain request and result types for the user-activity and heatmap exchanges. The request
 * classes have no contract attributes, so a serializer uses their property names as written. The
 * types marked [DataContract] map members to lowercase JSON keys. UserActivityResponse<TResult>
 * wraps a list of one result type, and each result type gets its own closed subclass. Times travel
 * as strings in requests but as TimeSpan and DateTime in results.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    // Requests and answers of the Calvanex.Stat microservice (api/useractivity, api/heatmaps) as
    // DefaultUserActivityService and DefaultDemoMouseMovementsHeatmapsBySourceService send and read
    // them. The service answers {success, data} or {success: false, error}; track answers
    // {value} or {value: false, message}.

    public class UserActivityTrackRequest
    {
        public string ClientId { get; set; }
        public string ClientVersion { get; set; }
        public Guid NodeId { get; set; }
        /// <summary>
        /// Both times are strings, so their format is whatever the sender writes into them.
        /// </summary>
        public string ClientStartTime { get; set; }
        public string ClientCurrentTime { get; set; }
        public int Provider { get; set; }
        public int Source { get; set; }
        public string Payload { get; set; }
        public string ExtendedPayload { get; set; }
    }

    [DataContract]
    public class UserActivityTrackResponse
    {
        /// <summary>
        /// The value key maps to IsSuccessful, so an answer of { value: false, message } reads as a
        /// failure carrying its message.
        /// </summary>
        [DataMember(Name = "value")]
        public bool IsSuccessful { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }

    public class UserActivityReportRequest
    {
        public ICollection<string> EmployeeIds { get; set; }
        public ICollection<string> MaterialIds { get; set; }
        public string From { get; set; }
        public string To { get; set; }
    }

    /// <summary>
    /// One material with its own from/to interval, so a study-time request can ask for a different
    /// period for each material.
    /// </summary>
    public class MaterialWithInterval
    {
        public string MaterialId { get; set; }
        public string From { get; set; }
        public string To { get; set; }
    }

    public class UserActivityCoursesStudyTimeRequest
    {
        /// <summary>
        /// The name keeps its lowercase "id", and a serializer that uses property names sends it
        /// that way.
        /// </summary>
        public string Employeeid { get; set; }
        public List<MaterialWithInterval> MaterialsWithInterval { get; set; }
    }

    public class DemoMouseMovementsHeatmapsBySourceRequest
    {
        public string NodeId { get; set; }
        public int Source { get; set; }
        public int WindowsHeight { get; set; }
        public int WindowsWidth { get; set; }
    }

    public class UserActivityByCoursesResult
    {
        public Guid EmployeeId { get; set; }
        public Guid MaterialId { get; set; }
        public string MaterialName { get; set; }
        public TimeSpan SpentTime { get; set; }
        // Filled in by the user-activity report (011) for its rows.
        public string EmployeeFullName { get; set; }
        public string SpentTimeAsString { get; set; }
    }

    /// <summary>
    /// Adds nothing to its base class; the separate type gives the study-time response its own
    /// closed generic.
    /// </summary>
    public class UserActivityCoursesStudyTimeResult : UserActivityByCoursesResult
    {
    }

    public class UserActivityByTopicsResult
    {
        public Guid EmployeeId { get; set; }
        public string MaterialName { get; set; }
        public string TopicName { get; set; }
        public int TopicNumber { get; set; }
        public TimeSpan SpentTime { get; set; }
        public DateTime StartPreparationDate { get; set; }
        // Filled in by the user-activity report (011) for its rows.
        public string EmployeeFullName { get; set; }
        public string PlacementName { get; set; }
        public string SpentTimeAsString { get; set; }
    }

    /// <summary>
    /// Carries one spent time per employee, with no material or topic field.
    /// </summary>
    public class EmployeeAggregatedActivityByCoursesResult
    {
        public Guid EmployeeId { get; set; }
        public TimeSpan SpentTime { get; set; }
    }

    [DataContract]
    public class UserActivityLastVersionCoursesResult
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// IsSuccessful maps from success and Message from error, unlike the track answer. Result stays
    /// null when data is absent from the JSON.
    /// </summary>
    [DataContract]
    public class UserActivityResponse<TResult>
    {
        [DataMember(Name = "success")]
        public bool IsSuccessful { get; set; }

        [DataMember(Name = "error")]
        public string Message { get; set; }

        [DataMember(Name = "data")]
        public List<TResult> Result { get; set; }
    }

    /// <summary>
    /// Each closed subclass fixes TResult, so callers can name a concrete type to deserialize into.
    /// </summary>
    public class UserActivityByCoursesResponse : UserActivityResponse<UserActivityByCoursesResult> { }

    public class UserActivityCoursesStudyTimeResponse : UserActivityResponse<UserActivityCoursesStudyTimeResult> { }

    public class UserActivityByTopicsResponse : UserActivityResponse<UserActivityByTopicsResult> { }

    public class UserAggregatedActivityByCoursesResponse : UserActivityResponse<EmployeeAggregatedActivityByCoursesResult> { }

    public class UserActivityLastVersionCoursesResponse : UserActivityResponse<UserActivityLastVersionCoursesResult> { }
}
