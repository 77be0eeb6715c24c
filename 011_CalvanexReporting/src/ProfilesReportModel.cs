/*
 * Plain data models carrying filter, sort and protocol fields for profile protocol reports.
 * ProfilesProtocolModel extends ProtocolModelBase with employee, date-range, paging and status
 * filters. DisplayTypeAttribute lets a property be tagged with a ReportParamDisplayType value.
 */
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Reporting;

namespace Calvanex.Reporting
{
    /// <summary>
    /// Inherits the base protocol fields (date, number, company, identifier strings, commission)
    /// and adds report-specific filters.
    /// </summary>
    public class ProfilesProtocolModel : ProtocolModelBase
    {
        public ProfilesProtocolModel()
        {
            // The list is created here so callers can add results without a null check; the setter
            // can still replace it, including with null.
            this.ProfileResults = new List<int>();
        }
        public IList<int> ProfileResults { get; set; }
        public bool AllEntities { get; set; }
        public string EmployeeFullName { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeePlacementName { get; set; }
        public ProfileType ProfileType { get; set; }
        public string ProtocolNumbers { get; set; }
        public string ProfileNames { get; set; }
        public string ProfileIds { get; set; }
        public System.DateTime? DateBegin { get; set; }
        public System.DateTime? DateEnd { get; set; }
        public bool ShowEmployeeWithoutGroup { get; set; }
        /// <summary>
        /// Nullable flags such as HasPreliminaryExam and IsPassed have a third, unset state besides
        /// true and false.
        /// </summary>
        public bool? HasPreliminaryExam { get; set; }
        public int RangeBegin { get; set; }
        public int RangeEnd { get; set; }
        public string ProfileTags { get; set; }
        public bool ShowAttemptsExceeded { get; set; }
        public string SortColumn { get; set; }
        public bool SortAsc { get; set; }
        public string SnilsValue { get; set; }
        public bool? IsPassed { get; set; }
        public int? LearningDurationInHours { get; set; }
        public string ProctoringStatusTypes { get; set; }
        public bool WithoutProtocolFile { get; set; }
        public bool WithoutProtocolNumber { get; set; }
    }

    /// <summary>
    /// Protocol header fields shared by report models; most are virtual so derived models can
    /// override them.
    /// </summary>
    public class ProtocolModelBase
    {
        public ProtocolModelBase()
        {
            // The list starts empty rather than null so commissioner ids can be appended at once.
            CommissionersIds = new List<int>();
        }
        public virtual System.DateTime Date { get; set; }
        public virtual string Number { get; set; }
        public virtual string Company { get; set; }
        public virtual string CompanyInn { get; set; }
        public virtual string GroupIdsString { get; set; }
        public virtual string StudyFlowIdString { get; set; }
        public virtual string ProfileIdsString { get; set; }
        public virtual int? CommissionId { get; set; }

        public IList<int> CommissionersIds { get; set; }
    }
    
    /// <summary>
    /// Valid only on properties and at most once per property; with Inherited = true it also
    /// applies to overriding properties.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true, AllowMultiple = false)]  
    public class DisplayTypeAttribute : System.Attribute
    {
        /// <summary>
        /// The private setter fixes the value at construction, so the attribute cannot be changed
        /// after it is read.
        /// </summary>
        public ReportParamDisplayType DisplayType { get; private set; }
        
        public DisplayTypeAttribute(ReportParamDisplayType displayType)
        {
            this.DisplayType = displayType;
        }
    }
}
