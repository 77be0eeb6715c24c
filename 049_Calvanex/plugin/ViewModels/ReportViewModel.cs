/*
 * Carries the results report page in both directions. On the way out it holds the permission flags
 * and choice lists that decide what renders. On the way back it holds the search, protocol and
 * registry fields the forms post, including the uploaded registry file. Date, CommissionId and the
 * range bounds are nullable, so an empty input binds as null rather than as a default value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// The results report page (Report/Report): its search, protocol and registry forms, and what the
    /// user may do there.
    /// </summary>
    public class ReportViewModel
    {
        public string FullName { get; set; }

        /// <summary>
        /// The link's profile filter travels apart from the form fields below, and its IsEmpty flag
        /// marks whether it carries anything.
        /// </summary>
        public ReportLinkViewModel Link { get; set; }

        public DateTime? Date { get; set; }

        public string Number { get; set; }

        public string ProtocolNumberV2 { get; set; }

        public string DefaultProtNumLabel { get; set; }

        public string DefaultProtNumValue { get; set; }

        public string Company { get; set; }

        public string CompanyInn { get; set; }

        public int? CommissionId { get; set; }

        public string CommissionName { get; set; }

        public bool AllEntities { get; set; }

        public int? RangeBegin { get; set; }

        public int? RangeEnd { get; set; }

        public string Passed { get; set; }

        public string ProctoringStatus { get; set; }

        public bool WithoutProtocolNumber { get; set; }

        /// <summary>
        /// A multi-select posts every picked value under one name, so the choices from AttemptTypes
        /// bind here as a sequence rather than as a single string.
        /// </summary>
        public IEnumerable<string> SelectedAttemptTypes { get; set; }

        public IEnumerable<SelectListItem> AttemptTypes { get; set; }

        public HttpPostedFileBase RegistryFile { get; set; }

        public bool ReportV2 { get; set; }

        public bool AllowWrite { get; set; }

        public bool AllowViewResults { get; set; }

        public bool AllowGenerateReports { get; set; }

        public bool AllowProtocolNumerator { get; set; }

        public bool AllowProctoring { get; set; }

        public bool AllowStudyFLow { get; set; }

        public bool KnowledgeControlReasonMonitoring { get; set; }
    }
}
