/*
 * Serves an MVC view page, running on the Web Forms page pipeline, where a user searches exam
 * attempts, builds protocols from them and, when the model's ReportV2 flag is set, makes, uploads
 * and reconciles registry packages. FrameworkInitialize builds the control tree, which points the
 * page at the Monitoring master and registers one content template. That template's render
 * delegate, __Render__bctrl_13, writes all markup and script straight to the output. The model's
 * flags decide which blocks, columns and actions are written, and the emitted script then ties
 * Knockout view models, jQuery widgets and AJAX calls to those element ids. Static fields hold
 * state shared by every instance of the type.
 */
namespace Calvanex.Activity.Views.Report
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    
    
    /// <summary>
    ///Report
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class ReportPage : CalvanexViewPage<Calvanex.Activity.ViewModels.ReportViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Static flag that the constructor checks before building the dependency list. The
        /// constructor sets it to true once the list is stored, so later instances skip that work
        /// and only set their path.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 during FrameworkInitialize. Like the
        /// other fields here it is static, so every page instance passes the same object.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the master page path and the page's own path. The constructor builds it,
        /// and FrameworkInitialize adds it to each instance through AddWrappedFileDependencies, so
        /// every instance reports the same two dependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers. Because it is static, a value set through one page
        /// instance is the value every other instance reads.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the app-relative path on every instance. While the static flag is still false it
        /// also fills the shared dependency list. Once the flag is true, construction only assigns
        /// the path.
        /// </summary>
        public ReportPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Report/Report.aspx";
            if ((global::Calvanex.Activity.Views.Report.ReportPage.@__initialized == false))
            {
                // The array holds the master path first and the page path second.
                // GetWrappedFileDependencies turns it into the object that FrameworkInitialize
                // later hands to AddWrappedFileDependencies.
                string[] dependencies;
                dependencies = new string[2];
                // Same string that __BuildControlTree assigns to MasterPageFile. Changing one
                // without the other leaves the dependency list naming a different master file from
                // the one the page actually uses.
                dependencies[0] = "/Views/Shared/Monitoring.master";
                dependencies[1] = "~/Views/Report/Report.aspx";
                global::Calvanex.Activity.Views.Report.ReportPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Activity.Views.Report.ReportPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Both accessors read and write the static __autoHandlers field rather than per-instance
        /// state, so this property acts as one setting for the whole type.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Activity.Views.Report.ReportPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Activity.Views.Report.ReportPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Exposes the current request's application object, taken from the page's HttpContext.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Direct cast of the request's profile. It throws InvalidCastException if Context.Profile
        /// is another profile type, and it returns null when Context.Profile is null.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize for each instance and renders nothing itself. It
        /// registers a template builder for the master's content placeholder. When the master
        /// instantiates that placeholder, the builder attaches __Render__bctrl_13 as the
        /// container's render method, so the page body is produced during the render phase inside
        /// the master layout.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Activity.Views.Report.ReportPage @__ctrl)
        {
            // InitializeCulture runs before any template renders, so the Calvanex.I18N strings
            // written into the markup and the script follow the request's culture.
            this.MasterPageFile = "/Views/Shared/Monitoring.master";
            this.InitializeCulture();
            // The key "Calvanex_Monitoring_Content" picks the placeholder in the master that
            // receives this content. A key with no matching placeholder makes Web Forms raise an
            // error when the master is applied. The builder delegate only runs when the
            // placeholder is instantiated.
            this.AddContentTemplate("Calvanex_Monitoring_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_13)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Appends a newline literal to the page's own control collection, next to the content
            // template rather than inside it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Writes the whole content region in one pass, in this order: hidden client templates, the
        /// optional V2 step blocks, the protocol forms, the search filter, the results table, the
        /// dialogs, and one large script block. Server-side if statements on the model choose which
        /// fragments are written. The script relies on the ids written here, so renaming or
        /// removing an element also means changing every selector that targets it.
        /// </summary>
        private void @__Render__bctrl_13(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <style type=\"text/css\">\n         \n    </style>\n    ");
            // Runs before any ValidationMessageFor or TextBoxFor call below, so those helpers can
            // emit client-side validation data. The script's valid() and validate().element()
            // calls depend on that data.
            this.Html.EnableClientValidation();
            
            #line 32 "..\..\Views\Report\Report.aspx"
            // Renders the partial inline, ahead of the custom client templates written next, so
            // the templates it supplies are in the page before the table that uses them is built.
            Html.RenderPartial("AttemptPassedTemplate");
            
            #line default
            #line hidden
            
            #line 33 "..\..\Views\Report\Report.aspx"
            Html.RenderPartial("AttemptPassedTemplate_doT");
            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\Report\Report.aspx"
            // The partial gets a fresh AttemptResultViewModel instead of the page model. It
            // carries only CanViewResults, copied from AllowViewResults, and
            // KnowledgeControlReasonMonitoring. Anything else the partial needs must be added to
            // this initializer.
            Html.RenderPartial("AttemptResultsActionTemplate_doT", new Calvanex.Archive.ViewModels.AttemptResultViewModel {CanViewResults = Model.AllowViewResults, KnowledgeControlReasonMonitoring = Model.KnowledgeControlReasonMonitoring});
            
            #line default
            #line hidden
            // Client templates are written as script elements of type text/html, so the browser
            // neither runs nor shows them. The column and row-action lists further down refer to
            // them by id. In is-preliminary-exam-icon the icon classes are applied only when
            // IsPreliminaryExam unwraps to true; otherwise the div's class is empty. The outer 50%
            // margin together with the inner -8px offset centres the icon in its cell.
            @__output.Write(@"<script type=""text/html"" id=""is-preliminary-exam-icon"">
        <div style=""margin-left: 50%;"">
		    {{ var cls = ko.utils.unwrapObservable(it.$data.IsPreliminaryExam) ? ""icon icon-success"" : """"; }}
		    <div style=""margin-left: -8px; margin-top: -5px;"" class=""{{= cls }}""></div>			
	    </div>
    </script>

    <script type=""text/html"" id=""attempt-print-action-report-doT"">
        {{? !it.$data.IsProfileAttempt() }}
        <a data-bind=""attr: { href: window.Archive.printUrl + '?attemptId=' + '{{= it.$data.Id() }}' }"" class=""icon icon-print-small action"" title=""");
            
            #line 50 "..\..\Views\Report\Report.aspx"
            // The localized print title is written as-is into the link's title attribute. The href
            // is built in the browser from window.Archive.printUrl plus "?attemptId=" and the
            // row's Id(). The link is emitted only for rows whose IsProfileAttempt() returns
            // false.
            @__output.Write(Calvanex.I18N.Calvanex.Archive.PrintResultsExamTitle);
            
            #line default
            #line hidden
            // photo-preview-template renders only when isPhotoFixation() is true. It loops over
            // ExamPhotoFixationUrl and unwraps each item before reading Url(), and the block
            // starts hidden. proctorings-status-icon takes its class and title from the row and
            // attaches mouseover and mouseout handlers only on photo-fixation rows. Both handlers
            // call togglePreviewBlock, so entering the icon shows the preview and leaving hides
            // it. The empty dialog div is filled by
            // showOccupationalSafetyAndHealthPackageMakeResult.
            @__output.Write("\" target=\"_blank\"></a>\n        {{?}}\n    </script>\n    \n    <script type=\"text/html\" id=\"photo-preview-template\">\n        {{? it.$data.isPhotoFixation() }}\n            <div class=\"photo-preview-block\" style=\"display: none\">\n                {{~ it.$data.ExamPhotoFixationUrl() :p:pi }}\n                    {{var ph = ko.utils.unwrapObservable(p);}}\n                    <img src=\"{{= ph.Url()}}\"/>\n                {{~}}\n            </div>\n        {{?}}\n    </script>\n\n    <script type=\"text/html\" id=\"proctorings-status-icon\">\n            <a class=\"icon {{=it.$data.proctoringStatusClass()}} action\" \n                style=\"display: inline-block;margin-right: 10px;margin-left: 10px;\" \n                title=\"{{=it.$data.proctoringStatusTitle()}}\"\n                {{? it.$data.isPhotoFixation() }}\n                data-bind=\"event: { \n                    mouseover: function(data,event){ togglePreviewBlock(event); } ,\n                    mouseout: function(data,event){ togglePreviewBlock(event); }\n                }\"\n                {{?}}>\n            </a>\n    </script>\n\n    <div id=\"occupational-safety-and-health-package-make-result-info-dialog\" class=\"without-padding\" style=\"display: none;\">\n        <div style=\"overflow-y:auto; padding: 15px 20px;\">\n           \n        </div>\n    </div>\n\n    ");
            
            #line 97 "..\..\Views\Report\Report.aspx"
            // V2-only block. Step one holds the protocol number, the company and the make and
            // upload package buttons. Step two uploads a registry file and then pulls registry
            // numbers by company and protocol number. The script makes #first-step-block,
            // #second-step-block and #third-step-block collapsible under the same ReportV2
            // condition.
            if (Model.ReportV2) {
            
            #line default
            #line hidden
            @__output.Write("<div>\n        <div id=\"first-step-block\">\n        <div class=\"top-line\"></div>\n        <table class=\"form-table\">\n            <tr class=\"first\">\n                <th>");
            
            #line 101 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolV2Number);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                <td class=\"prot-num-wrap-td\">\n                    <div>\n                        <table>\n                            <tr>\n                                ");
            
            #line 105 "..\..\Views\Report\Report.aspx"
            // The numerator picker, a .prot-num combobox input plus an apply link, is written only
            // with AllowProtocolNumerator. The same markup appears again in the non-V2 branch. The
            // two branches exclude each other, so at most one copy reaches the page. Without it,
            // the .apply-prot-num handler and setProtNumComboboxDefault find nothing to act on.
            if (Model.AllowProtocolNumerator) {
            
            #line default
            #line hidden
            @__output.Write("<td class=\"prot-num-wrap\" style=\"padding-top:8px\">\n                                    <div style=\"display: inline-flex; flex-flow:column-reverse; width: 100%\">\n                                        <input class=\"prot-num\" type=\"text\" data-bind=\"value: protocolNumerators\" />\n                                        <span class=\"validation-message multiline-validation-message field-validation-valid\">");
            
            #line 108 "..\..\Views\Report\Report.aspx"
            // The message span starts with the field-validation-valid class. The .apply-prot-num
            // click handler swaps in field-validation-error when the typed numerator matches no
            // option, and swaps it back at the start of its next run.
            @__output.Write(Calvanex.I18N.Calvanex.Report.SelectNumeratorFromTheList);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                                    </div>\n                                </td>\n                                <td class=\"apply-prot-num-wrap\" style=\"width: 32px; padding-top:6px\">\n                                    <a class=\"apply-prot-num\" href=\"#\" title=\"");
            
            #line 111 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ApplyProtocolNumerator);
            
            #line default
            #line hidden
            @__output.Write("\">\n                                        <img src=\"");
            
            #line 112 "..\..\Views\Report\Report.aspx"
            // Url.Content resolves the "~" path against the application root. The result is
            // HTML-encoded because it is written inside a quoted src attribute.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Url.Content("~/Content/Images/add_document.svg")));
            
            #line default
            #line hidden
            @__output.Write("\" alt=\"Apply protocol numerator\" />\n                                    </a>\n                                </td>\n                                ");
            
            #line 114 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            @__output.Write("<td class=\"prot-num-input-wrap\" style=\"padding-top:6px\">\n                                    <div class=\"calvanex-validation-error\">");
            
            #line 115 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.ValidationMessageFor(m => m.Number));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                                    <div>\n                                        ");
            
            #line 117 "..\..\Views\Report\Report.aspx"
            // Text box bound to Number. It carries the prot-num-input class, written as @class
            // because class is a C# keyword, and a localized placeholder. Its validation message
            // is written just above it.
            @__output.Write(Html.TextBoxFor(m => m.Number, new { @class = "prot-num-input", style = "width: 100%;", placeholder = Calvanex.I18N.Calvanex.Report.ProtoclNumberPlaceholder }));
            
            #line default
            #line hidden
            @__output.Write("\n                                    </div>\n                                </td>\n                            </tr>\n                        </table>\n                    </div>\n                </td>\n            </tr>\n            <tr>\n                <th>");
            
            #line 124 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Company);
            
            #line default
            #line hidden
            // Company picker bound to protocolModel.companyId, turned into a combobox that posts
            // to GetCompaniesWithINN. fetchCompanyId returns this id only while the combobox's
            // visible text box is non-empty. That value is the company sent with package
            // generation and upload.
            @__output.Write("</th>\n                <td>\n                    <input id=\"learning-organization\" type=\"text\" data-bind=\"value: companyId\"/>\n                </td>\n            </tr>\n            <tr class=\"last\">\n                <td colspan=\"2\">\n                    <button type=\"button\" id=\"generate-package-for-registry-button\">");
            
            #line 129 "..\..\Views\Report\Report.aspx"
            // Both step-one buttons are type="button", so clicking them never submits a form.
            // Their click handlers post the rows ticked in the results table to
            // MakeOccupationalSafetyAndHealthPackage and UploadOccupationalSafetyAndHealthPackage.
            @__output.Write(Calvanex.I18N.Calvanex.Report.MakeButton);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                    <button type=\"button\" id=\"upload-package-for-registry-button\">");
            
            #line 130 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Upload);
            
            #line default
            #line hidden
            // Closes step one and opens #load-registry-form. When the file field passes
            // validation, the script intercepts its submit, posts only the chosen file under the
            // name fileRegistry to UploadFromRegistryFile, and cancels the browser's own
            // submission.
            @__output.Write("</button>\n                </td>\n            </tr>\n        </table>\n        </div>\n    </div>\n\n    <form id=\"load-registry-form\">  \n        <div id=\"second-step-block\">\n            <div class=\"top-line\"></div>\n            <table class=\"form-table\">\n                <tbody>\n                    <tr class=\"first\">\n                        <th>");
            
            #line 139 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.LabelFor(m => m.RegistryFile));
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div class=\"calvanex-validation-error\">");
            
            #line 141 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.ValidationMessageFor(m => m.RegistryFile));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                            <div>");
            
            #line 142 "..\..\Views\Report\Report.aspx"
            // The type and accept attributes given here turn the bound text box into a file picker
            // that offers .xlsx files. Before reading files[0], the script checks #RegistryFile
            // with jQuery Validate.
            @__output.Write(Html.TextBoxFor(m => m.RegistryFile, new { style = "background: white; width: 430px;", type = "file", accept = ".xlsx" }));
            
            #line default
            #line hidden
            // This is the only submit-type button in the second step, so it is what raises the
            // form's intercepted submit event.
            @__output.Write("</div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <td colspan=\"2\" style=\"padding-bottom:10px;\">\n                            <button type=\"submit\">");
            
            #line 147 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Group.UploadFileTitle);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                    <tr style=\"border-top: 1px solid #c7cbd4;\">\n                        <th style=\"padding-top: 10px;\">");
            
            #line 150 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Company);
            
            #line default
            #line hidden
            // The step-two company input has no Knockout binding. The pull-registry-numbers
            // handler reads its raw value and falls back to 0 when it is empty.
            @__output.Write("</th>\n                        <td style=\"padding-top: 10px;\">\n                            <input id=\"learning-organization-step2\" type=\"text\"/>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            
            #line 154 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolV2Number);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td class=\"prot-num-wrap-td\">\n                            ");
            
            #line 156 "..\..\Views\Report\Report.aspx"
            // ProtocolNumberV2 is rendered here with id protocol-number-V2-step2, and in step
            // three again with id protocol-number-V2. The distinct ids let the script attach a
            // separate LookupProtocolNumbers combobox to each box and read each one independently.
            @__output.Write(Html.TextBoxFor(m => m.ProtocolNumberV2, new { id = "protocol-number-V2-step2" }));
            
            #line default
            #line hidden
            @__output.Write("\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button type=\"button\" id=\"pull-registry-numbers\">");
            
            #line 161 "..\..\Views\Report\Report.aspx"
            // type="button", so the click goes only to the pull handler. That handler guards
            // against repeat clicks with pullRegistryNumbersStarted and shows the loader until
            // polling ends.
            @__output.Write(Calvanex.I18N.Calvanex.Report.GetRegistryNumber);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                </tbody>\n            </table>\n        </div>\n    </form>\n    ");
            }
            
            #line 165 "..\..\Views\Report\Report.aspx"
            // A second form, made only of hidden inputs, is written when reports may be generated
            // in V2 mode. The #generate-report-button-v2 handler copies the visible step-three
            // values into it and posts it through sendProtocolForm.
            if (Model.AllowGenerateReports && Model.ReportV2) {
            
            #line default
            #line hidden
            // Html.BeginForm writes the opening tag now, targeting ReportGenerator/Generate by
            // POST with id protocol-form-v2. The closing tag is written when the using block ends.
            using (Html.BeginForm("Generate", "ReportGenerator", FormMethod.Post, new { id = "protocol-form-v2" })) {
            // AllEntities is fixed to true. StrictProtocolNumber and Number both receive the same
            // protocol number, and ProtocolIsV2 is set to true by the click handler. Every other
            // input starts empty and is filled from the step-three fields, or from the element
            // with id ReportId, just before posting.
            @__output.Write("<input type=\"hidden\" name=\"AllEntities\" value=\"true\"/>\n            <input type=\"hidden\" name=\"Date\" id=\"protocol-form-v2-Date\"/>\n            <input type=\"hidden\" name=\"StrictProtocolNumber\" id=\"protocol-form-v2-StrictProtocolNumberV2\"/>\n            <input type=\"hidden\" name=\"Number\" id=\"protocol-form-v2-ProtocolNumberV2\"/>\n            <input type=\"hidden\" name=\"Company\" id=\"protocol-form-v2-Company\"/>\n            <input type=\"hidden\" name=\"CommissionId\" id=\"protocol-form-v2-CommissionId\"/>\n            <input type=\"hidden\" name=\"ReportId\" id=\"protocol-form-v2-ReportId\"/>\n            <input type=\"hidden\" name=\"CommissionName\" id=\"protocol-form-v2-CommissionName\"/>\n            <input type=\"hidden\" name=\"ProtocolIsV2\" id=\"protocol-is-v2\">\n        ");
            }
            
            #line 178 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // This form stays open until after the results table. The protocol fields, the named
            // search inputs and the table's checkboxes, configured with the name Attempts,
            // therefore all sit inside #protocol-form. new FormData(form[0]) in sendProtocolForm
            // picks up every successful named control among them.
            using (Html.BeginForm("Generate", "ReportGenerator", FormMethod.Post, new { id = "protocol-form" })) {
            
            #line 179 "..\..\Views\Report\Report.aspx"
            // DefaultProtNumLabel and DefaultProtNumValue carry the preset numerator under these
            // explicit ids. setProtNumComboboxDefault reads both at the end of page start-up and
            // preselects the .prot-num combobox when it exists.
            @__output.Write(Html.HiddenFor(m => m.DefaultProtNumLabel, new { id = "DefaultProtNumLabel" }));
            
            #line default
            #line hidden
            @__output.Write("\n    ");
            
            #line 180 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.HiddenFor(m => m.DefaultProtNumValue, new { id = "DefaultProtNumValue" }));
            
            #line default
            #line hidden
            @__output.Write("\n    ");
            
            #line 181 "..\..\Views\Report\Report.aspx"
            // Hidden copies of FullName and Link.Profiles seed the first search. When Model.Link
            // is not empty, the script reads #filter-link-profiles as a comma-separated id list
            // and #filter-link-fullName as the starting name filter.
            @__output.Write(Html.HiddenFor(m => m.FullName, new { id = "filter-link-fullName" }));
            
            #line default
            #line hidden
            @__output.Write("\n    ");
            
            #line 182 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.HiddenFor(m => m.Link.Profiles, new { id = "filter-link-profiles" }));
            
            #line default
            #line hidden
            @__output.Write("\n\n    ");
            
            #line 184 "..\..\Views\Report\Report.aspx"
            // Protocol-building controls are written only with AllowGenerateReports, and ReportV2
            // then chooses between the step-three block and the classic collapsible block. Both
            // branches give the date box id protocolDate and the company box id protocol-company,
            // and ids stay unique because only one branch is written per page.
            if (Model.AllowGenerateReports) {
            
            #line default
            #line hidden
            
            #line 185 "..\..\Views\Report\Report.aspx"
                if (Model.ReportV2) {
            
            #line default
            #line hidden
            @__output.Write("<div id=\"third-step-block\">\n            <div class=\"top-line\"></div>\n            <table class=\"form-table\">\n                <tbody>\n                    <tr class=\"first\">\n                        <table class=\"form-table hide-elements\">\n                            <tr class=\"first\">\n                                <th>");
            
            #line 191 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolDate);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                                <td>\n                                    <div>\n                                        ");
            
            #line 193 "..\..\Views\Report\Report.aspx"
            // The V2 date box is bound to protocolModel.protocolDate and later gets a datepicker
            // and an input mask. generate-report-button-v2 stops without any message when this box
            // is empty.
            @__output.Write(Html.TextBoxFor(m => m.Date, new { id = "protocolDate", data_bind = "value: protocolDate", style = "width: 350px;" }));
            
            #line default
            #line hidden
            @__output.Write("\n                                    </div>\n                                </td>\n                            </tr>\n                            <tr>\n                                <th>");
            
            #line 197 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolV2Number);
            
            #line default
            #line hidden
            // The required-field message under the V2 protocol number is written into the page,
            // and the script hides it at start-up. It appears again when the number combobox's
            // value becomes empty, or when generation is tried without a number.
            @__output.Write("</th>\n                                <td class=\"prot-num-wrap-td\">\n                                    <div id=\"protocol-number-V2-required-error\" class=\"calvanex-validation-error\">\n                                        <span class=\"field-validation-error\">\n                                            <span class=\"\">");
            
            #line 200 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Domain.Report.RequiredField);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                                        </span>\n                                    </div>\n\n                                    ");
            
            #line 203 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.ProtocolNumberV2, new { id = "protocol-number-V2" }));
            
            #line default
            #line hidden
            @__output.Write("\n                                </td>\n                            </tr>\n                            <tr>\n                                <th>");
            
            #line 206 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Company);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                                <td>");
            
            #line 207 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.Company, new { id = "protocol-company" }));
            
            #line default
            #line hidden
            @__output.Write("</td>\n                            </tr>\n                            ");
            
            #line 209 "..\..\Views\Report\Report.aspx"
            // Hidden CompanyInn field bound to protocolCompanyInn. The #protocol-company
            // combobox's change handler writes the chosen item's optionValue straight into
            // #protocol-company-inn.
            @__output.Write(Html.HiddenFor(m => m.CompanyInn, new { id = "protocol-company-inn", data_bind = "value: protocolCompanyInn" }));
            
            #line default
            #line hidden
            // The commission row is bound to protocolCommisionShow, which the script derives from
            // AllowViewResults. Its combobox posts to GetCommissions. The combobox's displayed
            // text, not its selected value, is what gets copied into CommissionName before
            // generation.
            @__output.Write("\n                            <tr data-bind=\"visible: protocolCommisionShow\">\n                                <th>");
            
            #line 211 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Commission);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                                <td>\n                                    ");
            
            #line 213 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.CommissionId, new { id = "protocol-commission" }));
            
            #line default
            #line hidden
            @__output.Write("\n                                </td>\n                            </tr>\n                            ");
            
            #line 216 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.HiddenFor(m => m.CommissionName, new { id = "protocol-commission-name", data_bind = "value: protocolCommissionName" }));
            
            #line default
            #line hidden
            @__output.Write("\n                            <tr>\n                                <th>");
            
            #line 218 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolTemplate);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                                <td>\n                                    ");
            
            #line 220 "..\..\Views\Report\Report.aspx"
            // RenderAction runs the ProtocolManager InPlace child action and writes its output
            // into this cell. The non-V2 branch does the same, and only one of the two branches is
            // written.
            Html.RenderAction("InPlace", "ProtocolManager");
            
            #line default
            #line hidden
            @__output.Write("</td>\n                            </tr>\n                            <tr class=\"last\">\n                                <td colspan=\"2\">\n                                    <button type=\"button\" id=\"generate-report-button-v2\">");
            
            #line 223 "..\..\Views\Report\Report.aspx"
            // type="button", so pressing it never submits #protocol-form. Its handler fills and
            // posts #protocol-form-v2 instead, after checking the date and the V2 protocol number.
            @__output.Write(Calvanex.I18N.Calvanex.Report.MakeButton);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                                </td>\n                            </tr>\n                        </table>\n                    </tr>\n                </tbody>\n            </table>\n        </div>\n        ");
            
            #line 229 "..\..\Views\Report\Report.aspx"
                } else {
            
            #line default
            #line hidden
            // Classic protocol block. The header link toggles protocolExpanded, and its computed
            // text switches between the Hide and Show resources. The table below is bound to
            // visible: protocolExpanded, which starts false, so the block opens collapsed.
            @__output.Write("<div id=\"report-block\">\n            <h1>");
            
            #line 230 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.BuildProtocol);
            
            #line default
            #line hidden
            @__output.Write("(<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleProtocolLinkText, click: toggleProtocolCollapse\"></a>)</h1>\n            <div class=\"block\" >\n                <div data-bind=\"visible: protocolExpanded\">\n                    <table class=\"form-table hide-elements\">\n                    <tr class=\"first\">\n                        <th>");
            
            #line 234 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolDate);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");
            
            #line 236 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.Date, new { id = "protocolDate", data_bind = "value: protocolDate" }));
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            
            #line 239 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolNumber);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td class=\"prot-num-wrap-td\">\n                            <div>\n                                <table>\n                                    <tr class=\"last\">\n                                        ");
            
            #line 243 "..\..\Views\Report\Report.aspx"
                        if (Model.AllowProtocolNumerator) {
            
            #line default
            #line hidden
            @__output.Write("<td class=\"prot-num-wrap\" style=\"padding-top:8px\">\n                                            <div style=\"display: inline-flex; flex-flow:column-reverse; width: 100%\">\n                                                <input class=\"prot-num\" type=\"text\" data-bind=\"value: protocolNumerators\" />\n                                                <span class=\"validation-message multiline-validation-message field-validation-valid\">");
            
            #line 246 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.SelectNumeratorFromTheList);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                                            </div>\n                                        </td>\n                                        <td class=\"apply-prot-num-wrap\" style=\"width: 32px\">\n                                            <a class=\"apply-prot-num\" href=\"#\" title=\"");
            
            #line 249 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ApplyProtocolNumerator);
            
            #line default
            #line hidden
            @__output.Write("\">\n                                                <img src=\"");
            
            #line 250 "..\..\Views\Report\Report.aspx"
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Url.Content("~/Content/Images/add_document.svg")));
            
            #line default
            #line hidden
            @__output.Write("\" alt=\"Apply protocol numerator\" />\n                                            </a>\n                                        </td>\n                                        ");
            
            #line 252 "..\..\Views\Report\Report.aspx"
                        }
            
            #line default
            #line hidden
            @__output.Write("<td class=\"prot-num-input-wrap\">\n                                            <div class=\"calvanex-validation-error\">");
            
            #line 253 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.ValidationMessageFor(m => m.Number));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                                            <div>\n                                                ");
            
            #line 255 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.Number, new { @class = "prot-num-input", style = "width: 100%;", placeholder = Calvanex.I18N.Calvanex.Report.ProtoclNumberPlaceholder }));
            
            #line default
            #line hidden
            @__output.Write("\n                                            </div>\n                                        </td>\n                                    </tr>\n                                </table>\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            
            #line 262 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Company);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>");
            
            #line 263 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.Company, new { id = "protocol-company" }));
            
            #line default
            #line hidden
            @__output.Write("</td>\n                    </tr>\n                    ");
            
            #line 265 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.HiddenFor(m => m.CompanyInn, new { id = "protocol-company-inn", data_bind = "value: protocolCompanyInn" }));
            
            #line default
            #line hidden
            @__output.Write("\n                    <tr data-bind=\"visible: protocolCommisionShow\">\n                        <th>");
            
            #line 267 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Commission);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            ");
            
            #line 269 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.CommissionId, new { id = "protocol-commission" }));
            
            #line default
            #line hidden
            @__output.Write("\n                        </td>\n                    </tr>\n                    ");
            
            #line 272 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.HiddenFor(m => m.CommissionName, new { id = "protocol-commission-name", data_bind = "value: protocolCommissionName" }));
            
            #line default
            #line hidden
            @__output.Write("\n                    <tr>\n                        <th>");
            
            #line 274 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolTemplate);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            ");
            
            #line 276 "..\..\Views\Report\Report.aspx"
            Html.RenderAction("InPlace", "ProtocolManager");
            
            #line default
            #line hidden
            @__output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th>");
            
            #line 278 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.AllResults);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");
            
            #line 280 "..\..\Views\Report\Report.aspx"
            // CheckBoxFor writes the checkbox and a companion hidden input named AllEntities. Its
            // checked state drives protocolAllResults. When ticked, the range inputs appear and
            // the generate handler sends every search filter plus the current table sort instead
            // of the ticked rows.
            @__output.Write(Html.CheckBoxFor(m => m.AllEntities, new { data_bind = "checked: protocolAllResults", style = "margin-right: 10px; vertical-align: middle;" }));
            
            #line default
            #line hidden
            @__output.Write("\n\n                            <div class=\"visible-inline-block\" data-bind=\"visible: protocolAllResults\">\n                                <input type=\"hidden\" name=\"SortColumn\" id=\"sort-column\"/>\n                                <input type=\"hidden\" name=\"SortAsc\" id=\"sort-asc\"/>\n                                <div class=\"calvanex-validation-error\">");
            
            #line 284 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.ValidationMessageFor(m => m.RangeBegin));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                                <div class=\"calvanex-validation-error\">");
            
            #line 285 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.ValidationMessageFor(m => m.RangeEnd));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                                <label>");
            
            #line 286 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.RangeBeginName);
            
            #line default
            #line hidden
            @__output.Write(":</label>\n                                ");
            
            #line 287 "..\..\Views\Report\Report.aspx"
            // The range boxes bind protocolRangeBegin and protocolRangeEnd, which start at 1 and
            // 1000. The generate handler checks both with jQuery Validate only when all-results
            // mode is on, and stops at the first invalid one.
            @__output.Write(Html.TextBoxFor(m => m.RangeBegin, new { data_bind = "value: protocolRangeBegin", style = "border: 1px solid #ccc;" }));
            
            #line default
            #line hidden
            @__output.Write("\n                                <label>");
            
            #line 288 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.RangeEndName);
            
            #line default
            #line hidden
            @__output.Write(":</label>\n                                ");
            
            #line 289 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.TextBoxFor(m => m.RangeEnd, new { data_bind = "value: protocolRangeEnd", style = "border: 1px solid #ccc;" }));
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button type=\"button\" id=\"generate-report-button\">");
            
            #line 294 "..\..\Views\Report\Report.aspx"
            // type="button"; the handler validates the protocol number first, then disables this
            // button until sendProtocolForm's complete callback turns it back on.
            @__output.Write(Calvanex.I18N.Calvanex.Report.MakeButton);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                </table>\n                </div>\n            \n            </div>\n        </div>\n        ");
            
            #line 300 "..\..\Views\Report\Report.aspx"
                }
            
            #line default
            #line hidden
            
            #line 301 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // The group-picker modal is written inside a .hide-elements wrapper. The groups button
            // and the protocol toggle both strip that class from every element on the page before
            // showing anything.
            @__output.Write("<div class=\"hide-elements\">\n        ");
            
            #line 303 "..\..\Views\Report\Report.aspx"
            // Selection tree inside the modal, with search and buttons turned on and a height of
            // 500. Its locale is the current UI culture's name. The modal's Choose button copies
            // this tree's branches into the view-only tree further down.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions() {
                                           Id = "scrolling-groups-filter",
                                           ScrollingContainerId = "scrolling-groups-filter-modal",
                                           Search = true,
                                           Buttons = true,
                                           Height = 500,
                                           Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
						});
            
            #line default
            #line hidden
            // The search block starts with the hide-elements class and is later made collapsible
            // under the ResultsSearch header. Its inputs are bound to searchModel.searchData, and
            // their name attributes are the keys used when #protocol-form is posted.
            @__output.Write("</div>\n\n    <h1>");
            
            #line 307 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ExamResults);
            
            #line default
            #line hidden
            @__output.Write("</h1>\n    <div>\n        <div id=\"search-block\" class=\"hide-elements\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");
            
            #line 311 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Search);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <select id=\"search-options\" data-bind=\"value: searchBy, options: searchByOptions\"></select>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 316 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.EmployeeFullName);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\" name=\"FullName\" type=\"text\" data-bind=\"value: searchData.FullName\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 321 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Number);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"employee-number\" name=\"EmployeeNumber\" type=\"text\" data-bind=\"value: searchData.Number\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 326 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Company);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"company-name\" name=\"EmployeeCompany\" type=\"text\" data-bind=\"value: searchData.Company\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 331 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Placement);
            
            #line default
            #line hidden
            // The exam row is bound to selectCourseVisible, which is true only while the search-by
            // selector holds its first option. The script attaches that computed before
            // applyBindings, so the binding finds it.
            @__output.Write("</th>\n                    <td>\n                        <input id=\"placement-name\" name=\"EmployeePlacement\" type=\"text\" data-bind=\"value: searchData.Placement\"/>\n                    </td>\n                </tr>\n                <tr data-bind=\"visible: selectCourseVisible\">\n                    <th>");
            
            #line 336 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Exam);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"material-name\" name=\"Material\" type=\"text\" data-bind=\"value: searchData.Material\"/>\n                    </td>\n                </tr>\n                ");
            
            #line 340 "..\..\Views\Report\Report.aspx"
            // The study-flow filter row is written only with AllowStudyFLow. Its multiselect posts
            // to Monitoring/LookupStudyFlowIds and separates values with "#*#".
            if (Model.AllowStudyFLow) {
            
            #line default
            #line hidden
            @__output.Write("<tr>\n                     <th>");
            
            #line 341 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.StudyFlow);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                     <td>\n                        <input id=\"study-flow-filter\" name=\"StudyFlowIdString\" type=\"text\" data-bind=\"value: searchData.StudyFlowIds\" />\n                     </td>\n                </tr>\n                ");
            
            #line 347 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            @__output.Write("<tr>\n                    <th>");
            
            #line 348 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Snils);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"snils-value\" style=\"width: 100%\" name=\"SnilsValue\" type=\"text\" data-bind=\"value: searchData.SnilsValue\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 353 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Group);
            
            #line default
            #line hidden
            // GroupIdsString is a hidden input bound to searchData.GroupIds. Both the modal's
            // Choose button and applyFilter rebuild GroupIds from the view tree's selection by
            // joining ids with "_". Ids 3, 7 and 9 give "3_7_9": the trailing underscore is cut
            // off, and an empty selection gives "".
            @__output.Write("</th>\n                    <td>\n                        <input type=\"hidden\" name=\"GroupIdsString\" data-bind=\"value: searchData.GroupIds\"/>\n                        ");
            
            #line 355 "..\..\Views\Report\Report.aspx"
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions() {
                                           Id = "scrolling-groups-filter-view",
                                           ScrollingContainerId = "scrolling-groups-filter-view-container",
                                           ButtonLinkId= "scrolling-groups-filter-btn",
                                           ButtonLinkTitle=Calvanex.I18N.Domain.Group.TitleTreeDialog,
                                           Width = 800,
                                           ViewOnly = true,
                                           Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
						});
            
            #line default
            #line hidden
            // Two date-range rows: #period for start time and #periodFinish for finish time. Their
            // week, month and year shortcuts call the same helpers with isFinishDate false or
            // true. That flag decides which pair of observables is filled and which row's shortcut
            // is bolded.
            @__output.Write("</td>\n                </tr>\n                <tr id=\"period\">\n                    <th class=\"period-head\">");
            
            #line 361 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.StartPeriod);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td class=\"date-span\">\n                        <div class=\"set-period-menu\">\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: function (item, event){ setPeriodWeek(item, event, false) }\">");
            
            #line 364 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Week);
            
            #line default
            #line hidden
            @__output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: function (item, event){ setPeriodMonth(item, event, false) }\">");
            
            #line 365 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Month);
            
            #line default
            #line hidden
            @__output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: function (item, event){ setPeriodYear(item, event, false) }\">");
            
            #line 366 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Year);
            
            #line default
            #line hidden
            @__output.Write("</a>\n                        </div>\n                        <div>\n                            <span>");
            
            #line 369 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.PeriodBegin);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                            <input type=\"text\" name=\"DateBegin\" data-bind=\"value: searchData.DateBegin\" />\n                            <span>");
            
            #line 371 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.PeriodEnd);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                            <input type=\"text\" name=\"DateEnd\" data-bind=\"value: searchData.DateEnd\" />\n                        </div>\n                    </td>\n                </tr>\n                <tr id=\"periodFinish\">\n                    <th class=\"period-head\">");
            
            #line 376 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.FinishPeriod);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td class=\"date-span\">\n                        <div class=\"set-period-menu\">\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: function (item, event){ setPeriodWeek(item, event, true) }\">");
            
            #line 379 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Week);
            
            #line default
            #line hidden
            @__output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: function (item, event){ setPeriodMonth(item, event, true) }\">");
            
            #line 380 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Month);
            
            #line default
            #line hidden
            @__output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: function (item, event){ setPeriodYear(item, event, true) }\">");
            
            #line 381 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Year);
            
            #line default
            #line hidden
            @__output.Write("</a>\n                        </div>\n                        <div>\n                            <span>");
            
            #line 384 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.PeriodBegin);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                            <input type=\"text\" name=\"FinishDateBegin\" data-bind=\"value: searchData.FinishDateBegin\" />\n                            <span>");
            
            #line 386 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.PeriodEnd);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                            <input type=\"text\" name=\"FinishDateEnd\" data-bind=\"value: searchData.FinishDateEnd\" />\n                        </div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 391 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Result);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        ");
            
            #line 393 "..\..\Views\Report\Report.aspx"
            // DropDownListFor gets an empty list here; Knockout's options binding fills it from
            // passedCourseFilterOptions, whose values are "true" and "false". The caption option
            // has no value, which clears searchData.Passed so that no filter applies.
            @__output.Write(Html.DropDownListFor(m => m.Passed, new List<SelectListItem>(), new {data_bind = "options: passedCourseFilterOptions,optionsText: 'name',optionsValue: 'value',optionsCaption: passedCourseFilterCaption,value: searchData.Passed", @class="success-options"}));
            
            #line default
            #line hidden
            @__output.Write("\n                    </td>\n                </tr>\n                \n                ");
            
            #line 396 "..\..\Views\Report\Report.aspx"
                // The proctoring filter is written only with AllowProctoring, with option values
                // approved, notApproved and noData. The script creates the
                // .proctoringStatus-options combobox under the same condition.
                if (Model.AllowProctoring) {
            
            #line default
            #line hidden
            @__output.Write("<tr>\n                    <th>");
            
            #line 397 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProctoringResult);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        ");
            
            #line 399 "..\..\Views\Report\Report.aspx"
            @__output.Write(Html.DropDownListFor(m => m.ProctoringStatus, new List<SelectListItem>(), new {data_bind = "options: ProctoringStatusOptions,optionsText: 'name',optionsValue: 'value',optionsCaption: ProctoringStatusCaption,value: searchData.ProctoringStatus", @class="proctoringStatus-options"}));
            
            #line default
            #line hidden
            @__output.Write("\n                    </td>\n                </tr>\n                ");
            
            #line 402 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            @__output.Write("<tr>\n                    <th>");
            
            #line 403 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.AttemptType);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        ");
            
            #line 405 "..\..\Views\Report\Report.aspx"
            // ListBoxFor renders Model.AttemptTypes with SelectedAttemptTypes preselected. The
            // multiselect widget is attached to the id attempt-types. In V2 mode, clearFilter
            // restores exactly the preselected values.
            @__output.Write(Html.ListBoxFor(model => model.SelectedAttemptTypes, Model.AttemptTypes, new {data_bind = "selectedOptions: searchData.SelectedAttemptTypes", @class="multiselect", id="attempt-types"}));
            
            #line default
            #line hidden
            @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 408 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.LastProtocolNumber);
            
            #line default
            #line hidden
            // The last-protocol-number box is disabled while the WithoutProtocolNumber checkbox is
            // ticked. That flag starts true in V2 mode and false otherwise, so in V2 the box
            // starts disabled.
            @__output.Write("</th>\n                    <td>\n                        <input id=\"last-protocol-number\"\r\n                            style=\"width: 100%;\"\r\n                            name=\"LastProtocolNumber\"\r\n                            type=\"text\"\r\n                            data-bind=\"value: searchData.LastProtocolNumber, disable: searchData.WithoutProtocolNumber\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 416 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.WithoutProtocolNumber);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input id=\"without-protocol-number\" \r\n                               name=\"WithoutProtocolNumber\" \r\n                               type=\"checkbox\" \r\n                               data-bind=\"checked: searchData.WithoutProtocolNumber\" />\n                    </td>\n                </tr>\n                ");
            
            #line 423 "..\..\Views\Report\Report.aspx"
                // The registry-number pair below works like the protocol-number pair and is
                // written only in V2 mode. WithoutRegistryNumber always starts false, so the
                // registry box starts enabled.
                if (Model.ReportV2) {
            
            #line default
            #line hidden
            @__output.Write("<tr>\n                    <th>");
            
            #line 424 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.RegistryNumber);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"registry-number\"\r\n                            style=\"width: 100%;\"\r\n                            name=\"RegistryNumber\"\r\n                            type=\"text\"\r\n                            data-bind=\"value: searchData.RegistryNumber, disable: searchData.WithoutRegistryNumber\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            
            #line 432 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.WithoutRegistryNumber);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input id=\"without-registry-number\" \r\n                               name=\"WithoutRegistryNumber\" \r\n                               type=\"checkbox\" \r\n                               data-bind=\"checked: searchData.WithoutRegistryNumber\" />\n                    </td>\n                </tr>\n                ");
            
            #line 439 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            @__output.Write("<tr>\n                    <th>");
            
            #line 440 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.Profiles);
            
            #line default
            #line hidden
            // Profiles are chosen in #profiles-dialog, and their ids sit in a hidden
            // ProfileIdsString input bound to searchData.ProfileIds. The count label is a Knockout
            // text expression around the localized title: with two profiles chosen it reads "(" +
            // title + " 2)".
            @__output.Write("</th>\n                    <td>\n                        <div style=\"width: 130px; display: inline-block\">\n                            <a id=\"profiles-dialog-btn\" class=\"action icon icon-pencil-active\" style=\"font-size: inherit; cursor: pointer; margin-bottom: 5px;\">\n                                <span style=\"margin-left: 20px; white-space: nowrap;\">");
            
            #line 443 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);
            
            #line default
            #line hidden
            @__output.Write("</span>\n                            </a>\n                            <input type=\"hidden\" name=\"ProfileIdsString\" data-bind=\"value: searchData.ProfileIds\"/>\n                        </div>\n                        <span data-bind=\"text: \'(\' + \'");
            
            #line 446 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.ProfileCountTitle);
            
            #line default
            #line hidden
            // Search and Clear are plain buttons with click bindings, so pressing them never posts
            // #protocol-form. They call applyFilter and clearFilter on searchModel.
            @__output.Write(" \' + profileCount() + \')\'\"></span>\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button id=\"search\" type=\"button\" data-bind=\"click: applyFilter\">");
            
            #line 450 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Search);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");
            
            #line 451 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Clear);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n\n        ");
            
            #line 456 "..\..\Views\Report\Report.aspx"
            
            // Every row gets the results action, the proctoring status icon and the photo preview,
            // in that order. With AllowViewResults the print action, using the
            // attempt-print-action-report-doT template written above, is inserted second.
            List<RowAction> actions = new List<RowAction> { new TemplateAction("attempt-results-action-doT")};
            if (Model.AllowViewResults) {
                actions.Add(new TemplateAction("attempt-print-action-report-doT") );
            }
            actions.Add(new TemplateAction("proctorings-status-icon"));
            actions.Add(new TemplateAction("photo-preview-template"));

            // Mass delete posts to this controller's Delete action after the ConfirmDelete prompt,
            // and it is rendered disabled without AllowWrite. With AllowViewResults, two print
            // actions are added that both name the massPrint script function. Their classes,
            // mass-print and mass-print-by-pages, are how massPrint tells them apart.
            List<TableAction> tableActions = new List<TableAction>{ new MassDeleteAction(Url.Action("Delete"), Calvanex.I18N.Calvanex.Report.ConfirmDelete, Calvanex.I18N.PlatformShared.Delete) { Disabled = !Model.AllowWrite }};
            if (Model.AllowViewResults) {
                tableActions.Add(new CustomTableAction("massPrint", null, PlatformShared.Print, new {@class = "mass-print"}));
                tableActions.Add(new CustomTableAction("massPrint", null, PlatformShared.PrintByPages, new { @class = "mass-print-by-pages" }));
            }

            // With AllowViewResults true and ReportV2 false the table has ten columns: Employee,
            // IsPreliminaryExam, MaterialFullName, StartTime, FinishTime, TicketNumber, ExamAreas,
            // Status, LastProtocolNumber, MistakesCount. With both flags true it has nine:
            // IsPreliminaryExam and MistakesCount are dropped, RegistryNumber follows
            // LastProtocolNumber, and that column's header uses LastProtocolNumberTitle.
            List<ColumnOptions> columns = new List<ColumnOptions> { new ColumnOptions("Employee", Calvanex.I18N.Calvanex.Employee.EmployeeString) };
            if (Model.AllowViewResults && !Model.ReportV2) {
                // The preliminary-exam column draws its cell through the is-preliminary-exam-icon
                // client template written at the top of the content.
                columns.Add(new ColumnOptions("IsPreliminaryExam", Calvanex.I18N.Calvanex.Current.PreliminaryExam, null, false, "min-size") { TemplateId = "is-preliminary-exam-icon" });
            }
            columns.Add(new ColumnOptions("MaterialFullName", Calvanex.I18N.Calvanex.Report.Exam));
            columns.Add(new ColumnOptions("StartTime", Calvanex.I18N.Calvanex.Report.DateStart));
            columns.Add(new ColumnOptions("FinishTime", Calvanex.I18N.Calvanex.Report.DateFinish));
            columns.Add(new ColumnOptions("TicketNumber", Calvanex.I18N.Calvanex.Current.TicketNumber));
            if (Model.AllowViewResults) {
                columns.Add(new ColumnOptions("ExamAreas", Calvanex.I18N.Calvanex.Current.ExamAreas));
            }
            columns.Add(new ColumnOptions("Status", Calvanex.I18N.Calvanex.Current.Passed));
            if (Model.ReportV2) {
                columns.Add(new ColumnOptions("LastProtocolNumber", Calvanex.I18N.Calvanex.Report.LastProtocolNumberTitle));
                columns.Add(new ColumnOptions("RegistryNumber", Calvanex.I18N.Calvanex.Report.RegistryNumberTitle));
            } else {
                columns.Add(new ColumnOptions("LastProtocolNumber", Calvanex.I18N.Calvanex.Report.LastProtocolNumber));
                columns.Add(new ColumnOptions("MistakesCount", Calvanex.I18N.Calvanex.Exam.TotalErrors, null, false));
            }
            
            #line default
            #line hidden
            
            #line 465 "..\..\Views\Report\Report.aspx"
            // SelectUrl bakes the first load's filters into GetAttempts route values: reportV2,
            // withoutProtocolNumber, fullName, profilesList and selectedAttemptType, the last
            // joined with "#" so types "1" and "3" become "1#3". string.Join throws
            // ArgumentNullException on a null collection, so the model must supply
            // SelectedAttemptTypes. Rows are grouped by EmployeeIdAsString, pages hold 50 rows
            // with no show-all option, and the script reaches the table through the id
            // search-results.
            Html.Table(new TableOptions() {
                    UseSearchLoadSync = true,
                    SelectUrl = Url.Action("GetAttempts", new {
                        reportV2 = Model.ReportV2,
                        withoutProtocolNumber = Model.WithoutProtocolNumber,
                        selectedAttemptType = string.Join("#",  Model.SelectedAttemptTypes),
                        fullName = Model.FullName,
                        profilesList = Model.Link.Profiles
                    }),
                    BodyTemplateEngine = TemplateEngines.DoT,
                    GroupBy = "EmployeeIdAsString", 
                    PagingAllowAll = false, 
                    PagingDefaultSize = 50, 
                    Checkboxes = true,
                    RowsHighlighting = true,
                    CheckboxesName = "Attempts",
                    Columns = columns.ToArray(),
                    Actions = actions.ToArray(), TableActions = tableActions.ToArray(), 
                    DefaultSortColumn = "MaterialFullName",
                    AddColumnForGroupsSorting = true,
                }, new { id = "search-results" });
            
            #line default
            #line hidden
            // Closes the div around the search block and the table. The brace that follows ends
            // the using block, which writes the closing tag of #protocol-form.
            @__output.Write("</div>\n    ");
            
            #line 512 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            @__output.Write("<div id=\"profiles-dialog\" class=\"hide-elements\">\n       ");
            
            #line 513 "..\..\Views\Report\Report.aspx"
            // The profiles dialog script looks up #profiles-table, #profiles-table-form and
            // #profiles-tags-list, so this partial's output has to contain them.
            Html.RenderPartial("ProfilesTable");
            
            #line default
            #line hidden
            // showDialogInfo empties and refills #info-dialog's inner .container for both the
            // registry file upload result and the registry number pull result.
            @__output.Write("</div>\n\n     <div id=\"info-dialog\" class=\"without-padding\" style=\"display: none;\">\n        <div class=\"container\" style=\"overflow-y:auto; padding: 15px 20px;\">\n           \n        </div>\n    </div>\n    \n    ");
            
            #line 519 "..\..\Views\Report\Report.aspx"
            // Called between the dialogs and the page script, so anything it writes is already in
            // the page when that script runs.
            Platform.RenderExtensions("/calvanex/custom-validation");
            
            #line default
            #line hidden
            // Validate calls jQuery Validate's valid() and shows the usual messages.
            // ValidateWithoutErrorMessage builds a validator whose errorPlacement places nothing
            // and returns whether that one element is valid, so the generate handler can stop
            // without adding message labels. The package-result helper reconfigures its dialog on
            // each call, empties the container and appends the given messages before opening.
            @__output.Write("<script type=\"text/javascript\">\n\n        function Validate(selector) {\n            $(selector).valid();\n        }\n\n        function showOccupationalSafetyAndHealthPackageMakeResult(messages) {\n            var dialog = $(\'#occupational-safety-and-health-package-make-result-info-dialog\'),\n                container = $(\'#occupational-safety-and-health-package-make-result-info-dialog div\');\n\n            dialog.olimpdialog({\n                title: \'");
            
            #line 528 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.OccupationalSafetyAndHealthPackageMakeTitle);
            
            #line default
            #line hidden
            @__output.Write(" \',\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                width: 600,\n                fixedHeight: 0.4,\n                buttons: {\n                    \'");
            
            #line 535 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.Close);
            
            #line default
            #line hidden
            @__output.Write("\': function () { $(this).olimpdialog(\'close\'); }\n                }\n            });\n\n            container.empty();\n\n            container.append(messages);\n\n            dialog.olimpdialog(\'open\');\n        }\n\n        function ValidateWithoutErrorMessage(selector) {\n            return $(selector).validate({\n                //http://stackoverflow.com/questions/1578007\n                errorPlacement: function (error, element) {\n                    return true;\n                }\n            }).element(selector);\n        }\n\n        $(function () {\n            $(\'#attempt-types\').multiselect({\n                createOnEnter: false\n            });\n\n            $(\"#search-block\").collapsibleBlock({ headerText: \"");
            
            #line 560 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ResultsSearch);
            
            #line default
            #line hidden
            @__output.Write("\" });\n\n            if (\'");
            
            #line 562 "..\..\Views\Report\Report.aspx"
            // ReportV2 is a C# bool, so this writes "True" or "False". Comparing it with 'True'
            // turns it into a script boolean. The same trick seeds protocolCommisionShow from
            // AllowViewResults and WithoutProtocolNumber from ReportV2.
            @__output.Write(Model.ReportV2);
            
            #line default
            #line hidden
            @__output.Write("\' === \'True\') {\n                $(\'#first-step-block\').collapsibleBlock({\n                    headerText: \"");
            
            #line 564 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.FirstStep);
            
            #line default
            #line hidden
            @__output.Write("\",\n                    captionText: \"");
            
            #line 565 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.FirstStepDescription);
            
            #line default
            #line hidden
            @__output.Write("\"\n                });\n\n                $(\'#second-step-block\').collapsibleBlock({\n                    headerText: \"");
            
            #line 569 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.SecondStep);
            
            #line default
            #line hidden
            @__output.Write("\",\n                    captionText: \"");
            
            #line 570 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.SecondStepDescription);
            
            #line default
            #line hidden
            @__output.Write("\"\n                });\n\n                $(\'#third-step-block\').collapsibleBlock({\n                    headerText: \"");
            
            #line 574 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ThirdStep);
            
            #line default
            #line hidden
            @__output.Write("\",\n                    captionText: \"");
            
            #line 575 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ThirdStepDescription);
            
            #line default
            #line hidden
            // Buttons in every block become olimpbutton widgets. Date inputs get a datepicker and
            // the mask "99.99.99?99": two digits, a dot, two digits, a dot, two digits and two
            // optional digits, so both 01.02.03 and 01.02.2003 fit. markButton resets the font
            // weight of every shortcut in the given row and bolds the passed element when there is
            // one. searchResultsModel is read once here and reused by the filter and callback
            // code.
            @__output.Write("\"\n                });\n            }\n\n            $(\'#search-block button, #report-block button\').olimpbutton();\n            $(\'#first-step-block button, #second-step-block button, #third-step-block button\').olimpbutton();\n\n            $(\'#period input, #protocolDate\').datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n            $(\'#periodFinish input, #protocolDate\').datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n\n            setStartPositionForDateInputAfterFocus(\'#period input\');\n            setStartPositionForDateInputAfterFocus(\'#periodFinish input\');\n            setStartPositionForDateInputAfterFocus(\'#protocolDate\');\n\n            $(\"#group-list\").combobox();\n            var markButton = function (domElement, containerId) {\n                $(\"#\" + containerId + \" .set-period-button\").css(\"font-weight\", \"normal\");\n\n                if (domElement)\n                    $(domElement).css(\"font-weight\", \"bold\");\n            }\n\n            var searchResultsModel = $(\'#search-results\').data(\'viewModel\');\n\n            var protocolModel = {\n                protocolDate: \'");
            
            #line 597 "..\..\Views\Report\Report.aspx"
            // Writes an empty string when Date has no value, otherwise the server's short date
            // string in the current culture. protocolDate is a plain string, not an observable.
            @__output.Write(!Model.Date.HasValue ? string.Empty : Model.Date.Value.ToShortDateString());
            
            #line default
            #line hidden
            // protocolModel holds the protocol section's state and is bound to whichever of
            // #report-block, #third-step-block and #first-step-block exist. toggleProtocolCollapse
            // removes hide-elements everywhere before flipping protocolExpanded, and returns false
            // so the link's "#" navigation stays suppressed. The numerator, company and commission
            // fields start undefined.
            @__output.Write("\',\n                protocolExpanded: ko.observable(false),\n                toggleProtocolCollapse: function () {\n                    $(\'.hide-elements\').removeClass(\'hide-elements\');\n                    this.protocolExpanded(!this.protocolExpanded());\n                    return false;\n                },\n                companyId: ko.observable(),\n                protocolAllResults: ko.observable(false),\n                protocolRangeBegin: ko.observable(1),\n                protocolRangeEnd: ko.observable(1000),\n                protocolCommissionName: ko.observable(),\n                protocolNumerators: ko.observable(),\n                protocolCompanyInn: ko.observable(),\n                protocolCompany: ko.observable(),\n                protocolNumberV2: ko.observable(),\n                protocolCommisionShow: ko.observable(\"");
            
            #line 612 "..\..\Views\Report\Report.aspx"
            @__output.Write(Model.AllowViewResults);
            
            #line default
            #line hidden
            // protocolCommisionShow is true only when AllowViewResults was written as True.
            // toggleProtocolLinkText is computed with protocolModel as this, so it re-evaluates
            // whenever protocolExpanded changes.
            @__output.Write("\" === \'True\' ? true : false)\n            };\n\n            protocolModel.toggleProtocolLinkText = ko.computed(function () {\n                return this.protocolExpanded() ? \'");
            
            #line 616 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Hide);
            
            #line default
            #line hidden
            @__output.Write("\' : \'");
            
            #line 616 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.Show);
            
            #line default
            #line hidden
            @__output.Write("\';\n            }, protocolModel);\n\n            var defauldSeectedAttemptType = ");
            
            #line 619 "..\..\Views\Report\Report.aspx"
            // JavaScriptSerializer writes SelectedAttemptTypes as a script array literal, for
            // example ["1","3"]. That array seeds the attempt-type selection and is what
            // clearFilter restores in V2 mode.
            @__output.Write(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Model.SelectedAttemptTypes));
            
            #line default
            #line hidden
            @__output.Write(";\n            var defauldFullName = \'\';\n            var defauldProfileIds = [];\n            var defauldProfileCount = 0;\n\n            ");
            
            #line 623 "..\..\Views\Report\Report.aspx"
            // Written only when Model.Link is not empty; profiles and full name are then read from
            // the hidden fields inside #protocol-form. An empty profiles value gives []. "4,5"
            // gives [4, 5] through parseInt with base 10, and a count of 2.
            if (!Model.Link.IsEmpty) {
            
            #line default
            #line hidden
            @__output.Write("\n            var defauldProfiles = $(\'#filter-link-profiles\').val();\n\n            defauldProfileIds = defauldProfiles == \"\" ? [] : $.map(defauldProfiles.split(\',\').slice(0), function (value) {\n                return parseInt(value, 10);\n            });\n\n            defauldProfileCount = defauldProfileIds.length;\n            defauldFullName = $(\'#filter-link-fullName\').val();\n            ");
            
            #line 631 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // searchByOptions holds two localized labels. selectCourseVisible compares searchBy
            // with the first one, and clearFilter resets searchBy to it, so their order matters.
            @__output.Write("\n\n            var searchModel = {\n                searchByOptions: [\'");
            
            #line 634 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ByExamResults);
            
            #line default
            #line hidden
            @__output.Write("\', \'");
            
            #line 634 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ByUsers);
            
            #line default
            #line hidden
            @__output.Write("\'],\n                searchBy: ko.observable(),\n                profileCount: ko.observable(defauldProfileCount),\n                passedCourseFilterCaption: \'");
            
            #line 637 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.All);
            
            #line default
            #line hidden
            @__output.Write("\',\n                passedCourseFilterOptions: [\n                    { name: \'");
            
            #line 639 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ExamPassed);
            
            #line default
            #line hidden
            @__output.Write("\', value: \"true\" },\n                    { name: \'");
            
            #line 640 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ExamNotPassed);
            
            #line default
            #line hidden
            @__output.Write("\', value: \"false\" }\n                ],\n                ProctoringStatusCaption: \'");
            
            #line 642 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.All);
            
            #line default
            #line hidden
            @__output.Write("\',\n                ProctoringStatusOptions: [\n                    { name: \'");
            
            #line 644 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Archive.ApprovedByProctoring);
            
            #line default
            #line hidden
            @__output.Write("\', value: \"approved\" },\n                    { name: \'");
            
            #line 645 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Archive.NotApprovedByProctoring);
            
            #line default
            #line hidden
            @__output.Write("\', value: \"notApproved\" },\n                    { name: \'");
            
            #line 646 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Archive.NoData);
            
            #line default
            #line hidden
            // searchData mirrors the filter inputs. AllEntities, RangeBegin and RangeEnd are
            // computeds that read protocolModel, so the all-results state goes along whenever
            // searchData is converted with ko.mapping.toJS. GroupIds and SnilsValue start as empty
            // strings rather than undefined.
            @__output.Write("\', value: \"noData\" }\n                ],\n                searchData: {\n                    IsUseSearchSync: ko.observable(),\n                    ProfileIds: ko.observableArray(defauldProfileIds),\n                    FullName: ko.observable(defauldFullName),\n                    Number: ko.observable(),\n                    Company: ko.observable(),\n                    Placement: ko.observable(),\n                    Material: ko.observable(),\n                    StudyFlowIds: ko.observable(),\n                    GroupIds: ko.observable(\'\'),\n                    DateBegin: ko.observable(),\n                    DateEnd: ko.observable(),\n                    FinishDateBegin: ko.observable(),\n                    FinishDateEnd: ko.observable(),\n                    Passed: ko.observable(),\n                    ProctoringStatus: ko.observable(),\n                    SelectedAttemptTypes: ko.observableArray(defauldSeectedAttemptType),\n                    LastProtocolNumber: ko.observable(),\n                    WithoutProtocolNumber: ko.observable(\'");
            
            #line 662 "..\..\Views\Report\Report.aspx"
            @__output.Write(Model.ReportV2);
            
            #line default
            #line hidden
            // __callback shows NoResultsFound when the table reports zero rows. applyFilter
            // rebuilds GroupIds, copies the material, company and study-flow inputs' current
            // values, and sets IsUseSearchSync. It then reshapes the plain object: Profiles
            // becomes the comma-joined ids, ProfileIds is nulled, and SelectedAttemptTypesString
            // joins the types with "#". clearFilter resets the fields to empty values and clears
            // the attempt-type widget.
            @__output.Write("\' === \'True\'),\n                    RegistryNumber: ko.observable(),\n                    WithoutRegistryNumber: ko.observable(false),\n                    SnilsValue: ko.observable(\'\'),\n                    __callback: function () {\n                        if (!searchResultsModel.rowsCount()) {\n                            $.Calvanex.showWarning(\'");
            
            #line 668 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            
            #line default
            #line hidden
            @__output.Write("\');\n                        }\n                    },\n                    AllEntities: ko.computed(function () {\n                        return protocolModel.protocolAllResults();\n                    }),\n                    RangeBegin: ko.computed(function () {\n                        return protocolModel.protocolRangeBegin();\n                    }),\n                    RangeEnd: ko.computed(function () {\n                        return protocolModel.protocolRangeEnd();\n                    }),\n                    Profiles: ko.observable()\n                },\n                applyFilter: function () {\n                    var groupFilter = $(\"#scrolling-groups-filter-view\")[0];\n                    var groupSelected = groupFilter.selected;\n\n                    var groups = \"\";\n                    for (var i = 0; i < groupSelected.length; i++) {\n                        groups += groupSelected[i].id + \"_\";\n                    }\n\n                    if (groups.length > 0)\n                        groups = groups.substring(0, groups.length - 1);\n\n                    this.searchData.GroupIds(groups);\n                    this.searchData.Material($(\'#material-name\').val());\n                    this.searchData.Company($(\'#company-name\').val());\n                    this.searchData.StudyFlowIds($(\'#study-flow-filter\').val());\n                    this.searchData.IsUseSearchSync(true);\n                    var data = ko.mapping.toJS(this.searchData);\n                    data.Profiles = data.ProfileIds.join(\',\');\n                    data.ProfileIds = null;\n                    data.SelectedAttemptTypesString = data.SelectedAttemptTypes.join(\'#\');\n                    searchResultsModel.requestData(data);\n                },\n                clearFilter: function () {\n                    this.searchData.ProfileIds([]);\n                    this.searchData.FullName(\"\");\n                    this.searchData.Number(\"\");\n                    this.searchData.Company(\"\");\n                    this.searchData.Placement(\"\");\n                    this.searchData.Material(\"\");\n                    this.searchData.StudyFlowIds(\"\");\n                    this.searchData.GroupIds(\'\'),\n                    this.searchData.DateBegin(\"\");\n                    this.searchData.DateEnd(\"\");\n                    this.searchData.FinishDateBegin(\"\");\n                    this.searchData.FinishDateEnd(\"\");\n                    this.searchData.Passed(\"\");\n                    this.searchData.ProctoringStatus(\"\");\n                    this.searchData.RegistryNumber(\"\");\n                    this.searchData.WithoutRegistryNumber(false);\n                    this.searchData.SnilsValue(\"\");\n                    $(\'#attempt-types\').data().uiMultiselect.removeAllSelectedOptions();\n\n                    ");
            
            #line 722 "..\..\Views\Report\Report.aspx"
            if (Model.ReportV2) {
            
            #line default
            #line hidden
            // In V2 mode, clearing restores the defaults. Attempt types are emptied and
            // WithoutProtocolNumber goes back to true. Each default type whose option exists in
            // #attempt-types is moved back into the widget's selected list, and every default,
            // matched or not, is pushed into SelectedAttemptTypes.
            @__output.Write("\n\n                        this.searchData.SelectedAttemptTypes.removeAll();\n                        this.searchData.WithoutProtocolNumber(true);\n\n                        var self = this;\n\n                        var options = $(\'#attempt-types option\').map(function () {\n                            return { \'label\': this.text, \'optionValue\': this.value };\n                        });\n\n                        $.each(defauldSeectedAttemptType, function (i, el) {\n                            var elementsforInput = options.filter(function (i, option) {\n                                return option.optionValue == el;\n                            });\n\n                            if (elementsforInput.length > 0)\n                                $(\'#attempt-types\').data().uiMultiselect.createListElementAndRemoveFromSource(elementsforInput[0]);\n\n                            self.searchData.SelectedAttemptTypes.push(el);\n                        });\n                    ");
            
            #line 745 "..\..\Views\Report\Report.aspx"
            } else {
            
            #line default
            #line hidden
            // Outside V2 mode the types are just emptied and WithoutProtocolNumber is reset to
            // false, its starting value there.
            @__output.Write("\n                            this.searchData.SelectedAttemptTypes.removeAll();\n                            this.searchData.WithoutProtocolNumber(false);\n                    ");
            
            #line 747 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // clearFilter then requests data with searchData as it stands, without the Profiles
            // reshaping, empties both group trees and hides the view container. setPeriod writes
            // dd.mm.yyyy values and bolds the clicked shortcut after they change, because the date
            // subscriptions un-bold the row. Week: on day 15 the range runs from day 9 to 15,
            // seven days inclusive. Month and year step back one unit and then forward one day, so
            // on day 15 a month starts on day 16 of the previous month.
            @__output.Write("\n                    \n                    this.searchData.LastProtocolNumber(\"\");\n                    this.searchData.Profiles(\"\"),\n                    this.searchBy(this.searchByOptions[0]);\n                    this.profileCount(0);\n                    searchResultsModel.requestData(ko.mapping.toJS(this.searchData));\n                    $(\"#group-list\").combobox(\"select\");\n\n                    var groupFilter = $(\'#scrolling-groups-filter\')[0];\n                    groupFilter.items = [];\n\n                    var groupFilterView = $(\'#scrolling-groups-filter-view\')[0];\n                    groupFilterView.items = [];\n\n                    $(\"#scrolling-groups-filter-view-container\").hide();\n                    $(\'#material-name\').data(\'ui-multiselect\').clear();\n                    $(\'#company-name\').data(\'ui-multiselect\').clear();\n                    $(\'#study-flow-filter\').data(\'ui-multiselect\').clear();\n                },\n                setPeriod: function (dateBegin, dateEnd, elementToMark, isFinishDate) {\n                    var containerId\n                    if (!isFinishDate) {\n                        this.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                        this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                        containerId = \"period\";\n                    }\n                    else {\n                        this.searchData.FinishDateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                        this.searchData.FinishDateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                        containerId = \"periodFinish\";\n                    }\n\n                    markButton(elementToMark, containerId);\n                },\n                setPeriodWeek: function (item, event, isFinishDate) {\n                    var period = 6;\n                    var dateBegin = new Date();\n                    dateBegin.setDate(dateBegin.getDate() - period);\n                    this.setPeriod(dateBegin, new Date(), event.target, isFinishDate);\n                },\n                setPeriodMonth: function (item, event, isFinishDate) {\n                    var period = 1;\n                    var dateBegin = new Date();\n                    dateBegin.setMonth(dateBegin.getMonth() - period);\n                    dateBegin.setDate(dateBegin.getDate() + 1);\n                    this.setPeriod(dateBegin, new Date(), event.target, isFinishDate);\n                },\n                setPeriodYear: function (item, event, isFinishDate) {\n                    var period = 1;\n                    var dateBegin = new Date();\n                    dateBegin.setFullYear(dateBegin.getFullYear() - period);\n                    dateBegin.setDate(dateBegin.getDate() + 1);\n                    this.setPeriod(dateBegin, new Date(), event.target, isFinishDate);\n                }\n            };\n\n            searchModel.searchData.DateBegin.subscribe(function () {\n                markButton(null, \"period\");\n            });\n\n            searchModel.searchData.DateEnd.subscribe(function () {\n                markButton(null, \"period\");\n            });\n\n            searchModel.searchData.FinishDateBegin.subscribe(function () {\n                markButton(null, \"periodFinish\");\n            });\n\n            searchModel.searchData.FinishDateEnd.subscribe(function () {\n                markButton(null, \"periodFinish\");\n            });\n\n            protocolModel.protocolRangeBegin.subscribe(function () {\n                Validate(\"#RangeBegin\");\n                if (protocolModel.protocolRangeEnd().length > 0) {\n                    Validate(\"#RangeEnd\");\n                }\n            });\n            protocolModel.protocolRangeEnd.subscribe(function () {\n                Validate(\"#RangeEnd\");\n                if (protocolModel.protocolRangeBegin().length > 0) {\n                    Validate(\"#RangeBegin\");\n                }\n            });\n\n            protocolModel.protocolNumerators.subscribe(function () {\n                $(\'#prot-num-input\').val(\"\");\n            });\n\n            searchModel.selectCourseVisible = ko.computed(function () {\n                return this.searchBy() === this.searchByOptions[0];\n            }, searchModel);\n\n            ko.applyBindings(searchModel, $(\'#search-block\')[0]);\n\n            if ($(\'#report-block\').length > 0)\n                ko.applyBindings(protocolModel, $(\'#report-block\')[0]);\n            if ($(\'#third-step-block\').length > 0)\n                ko.applyBindings(protocolModel, $(\'#third-step-block\')[0]);\n            if ($(\'#first-step-block\').length > 0)\n                ko.applyBindings(protocolModel, $(\'#first-step-block\')[0]);\n\n            $(\'#search-options\').combobox();\n            $(\'#success-options\').combobox();\n\n            ");
            
            #line 820 "..\..\Views\Report\Report.aspx"
            // Range subscriptions revalidate the other field only when its value has a length. The
            // starting numbers 1 and 1000 have no length property, so the cross-check waits until
            // the user edits a box. A change of protocolNumerators clears #prot-num-input.
            // Knockout binding is applied only to the blocks that were written, and the proctoring
            // combobox is created only when its select exists.
            if (Model.AllowProctoring) {
            
            #line default
            #line hidden
            @__output.Write("\n            $(\'.proctoringStatus-options\').combobox();\n            ");
            
            #line 822 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // Each lookup combobox posts the typed term as filter to an action on this controller
            // unless another controller is named. autocompleteWithValue is set on the commission,
            // company-with-INN and numerator pickers.
            @__output.Write("\n\n            $(\'#protocol-commission\').combobox({\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 826 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("GetCommissions"));
            
            #line default
            #line hidden
            @__output.Write("\',\n                        { filter: request.term },\n                        response\n                    );\n                },\n                autocompleteWithValue: true\n            });\n\n\t\t\t$(\'#learning-organization,#learning-organization-step2\').combobox({\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 834 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("GetCompaniesWithINN"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                },\n                autocompleteWithValue: true\n            });\n\n            $(\'#protocol-company\').combobox({\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 840 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupCompany", "Employee"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                },\n                change: function (event, selected) {\n                    if (selected.item)\n                        $(\"#protocol-company-inn\").val(selected.item.optionValue);\n                }\n            });\n\n            $(\'#protocol-number-V2\').combobox({\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 848 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupProtocolNumbers"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                }\n            });\n\n\t\t\t$(\'#protocol-number-V2-step2\').combobox({\n\t\t\t\tsource: function (request, response) {\n\t\t\t\t\t$.post(\'");
            
            #line 852 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupProtocolNumbers"));
            
            #line default
            #line hidden
            // The V2 required message starts hidden. combobox-selected passes the chosen value and
            // input passes the typed text, so an empty value shows the message and any value hides
            // it.
            @__output.Write("\', { filter: request.term }, response);\n\t\t\t\t}\n            });\n\n            var protocolNumberV2RequiredErrorElement = $(\'#protocol-number-V2-required-error\');\n            protocolNumberV2RequiredErrorElement.hide();\n\n            function showOrHideProtocolNumberV2RequiredError(protocolNumberV2Value) {\n                if (!protocolNumberV2Value) {\n                    protocolNumberV2RequiredErrorElement.show();\n                } else {\n                    protocolNumberV2RequiredErrorElement.hide();\n                }\n            }\n\n            $(\"#protocol-number-V2\").on(\"combobox-selected\", function (ev, el) {\n                showOrHideProtocolNumberV2RequiredError(el.value);\n            });\n\n            $(\"#protocol-number-V2\").on(\"input\", function () {\n                showOrHideProtocolNumberV2RequiredError($(this).val());\n            });\n\n            $(\'.prot-num\').combobox({\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 867 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupProtocolNumerator", "ProtocolNumerators"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                },\n                placeholder: \'");
            
            #line 869 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolNumeratorPlaceholder);
            
            #line default
            #line hidden
            // company-name and material-name use multiselect with "#*#" as the separator. The
            // employee name and number lookups post only after two typed characters and have
            // dropDown turned off.
            @__output.Write("\',\n                autocompleteWithValue: true\n            });\n\n            $(\'#company-name\').multiselect({\n                createOnEnter: false,\n                separator: \"#*#\",\n                url: \'");
            
            #line 875 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupCompany"));
            
            #line default
            #line hidden
            @__output.Write("\'\n            });\n\n            $(\'#placement-name\').combobox({\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 879 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupPlacement"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                }\n            });\n\n            $(\'#material-name\').multiselect({\n                createOnEnter: false,\n                separator: \"#*#\",\n                url: \'");
            
            #line 884 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupMaterial"));
            
            #line default
            #line hidden
            @__output.Write("\'\n            });\n\n            $(\'#employee-name\').combobox({\n                minLength: 2,\n                dropDown: false,\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 890 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupEmployeeNameByGroups"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                }\n            });\n\n            $(\'#employee-number\').combobox({\n                minLength: 2,\n                dropDown: false,\n                source: function (request, response) {\n                    $.post(\'");
            
            #line 896 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupEmployeeNumberByGroups"));
            
            #line default
            #line hidden
            @__output.Write("\', { filter: request.term }, response);\n                }\n            });\n\n            $(\'#study-flow-filter\').multiselect({\n                createOnEnter: false,\n                separator: \"#*#\",\n                url: \'");
            
            #line 902 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupStudyFlowIds", "Monitoring"));
            
            #line default
            #line hidden
            // Group modal. onOpen shows a spinner, fetches the current user's groups and marks
            // each fetched group whose id is already selected in the view tree. It then assigns
            // the list, hides the spinner and re-centres. Choose copies the modal tree's branches
            // into the view tree, hides that tree when it has no items, and rebuilds GroupIds with
            // "_" joins.
            @__output.Write("\'\n            });\n\n            $(\'#scrolling-groups-filter-modal\').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: \'");
            
            #line 907 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            
            #line default
            #line hidden
            @__output.Write("\',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    \'");
            
            #line 911 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            
            #line default
            #line hidden
            @__output.Write("\': function () {\n                        $(\"#scrolling-groups-filter-view-container\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-filter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-filter-view\")[0];\n                        groupFilterView.items = groupFilter.branches;\n\n                        if (groupFilterView.items.length === 0)\n                            $(\"#scrolling-groups-filter-view-container\").hide();\n\n                        var groups = \"\";\n\n                        for (var i = 0; i < groupFilterView.selected.length; i++)\n                            groups += groupFilterView.selected[i].id + \"_\";\n\n                        if (groups.length > 0)\n                            groups = groups.substring(0, groups.length - 1);\n\n                        searchModel.searchData.GroupIds(groups)\n\n                        $(this).olimpdialog(\'close\');\n                    },\n                    \'");
            
            #line 930 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            
            #line default
            #line hidden
            // #scrolling-groups-filter-btn strips hide-elements everywhere before opening the
            // modal. The package button ignores clicks while generatePackageForRegistrStarted is
            // set. It collects the protocol number, company and selected ids, and refuses when any
            // selected row's IsProfileAttempt() is false, resetting the flag and the button before
            // returning.
            @__output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n                    }\n                },\n                onOpen: function (event) {\n                    var groupFilter = $(\"#scrolling-groups-filter\")[0];\n\n                    var spinerContainer = $(\'#scrolling-groups-filter-modal\');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialog = event.uiDialog[0];\n                    $.post(\'/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser\', function (json) {\n                        var treeView = $(\"#scrolling-groups-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id === json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        groupFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                    });\n                }\n            });\n\n            $(\'#scrolling-groups-filter-btn\').click(function () {\n                $(\'.hide-elements\').removeClass(\'hide-elements\');\n                $(\'#scrolling-groups-filter-modal\').olimpdialog(\'open\');\n            });\n\n            function fetchCompanyId() {\n                var companyTextBox = $(\'#learning-organization\').data(\'ui-combobox\').textBox,\n                    companyId = null;\n\n                if (companyTextBox && companyTextBox.val() != \'\')\n                    companyId = protocolModel.companyId();\n\n                return companyId;\n            }\n\n            var generatePackageForRegistrStarted = false;\n            $(\'#generate-package-for-registry-button\').on(\'click\', function () {\n                if (generatePackageForRegistrStarted)\n                    return;\n\n                generatePackageForRegistrStarted = true;\n                disableGenPackBtn();\n\n                var searchTable = $(\'#search-results\').data(\'viewModel\');\n                var selectedAttempts = searchTable.selectedIds();\n\n                var data = {};\n                data[\'model.ProtocolNumber\'] = $(\'#prot-num-input\').val();\n                data[\'packageParams.CompanyId\'] = fetchCompanyId();\n                data[\'packageParams.AttemptIds\'] = selectedAttempts;\n                                \n                if (anyCourseAttemptsPresented(searchTable.selectedObj())) {\n                    $.Calvanex.showError(\'");
            
            #line 988 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.PrelimProtByCourseGenNotAvailableError);
            
            #line default
            #line hidden
            @__output.Write("\');\n                    generatePackageForRegistrStarted = false;\n                    undisableGenPackBtn();\n                    return;\n                }\n\n                $.ajax({\n                    type: \"POST\",\n                    url: \'");
            
            #line 994 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("MakeOccupationalSafetyAndHealthPackage"));
            
            #line default
            #line hidden
            // traditional: true makes jQuery send arrays as repeated keys, such as
            // packageParams.AttemptIds=5&packageParams.AttemptIds=8, without [] suffixes. When
            // Success is true, any messages are shown and the browser navigates to PackagePath;
            // otherwise the server's Message is shown. The flag and button are reset before the
            // table reloads.
            @__output.Write("\',\n                    data: data,\n                    traditional: true,\n                    success: function (response) {\n                        if (response) {\n                            if (response.Success) {\n                                if (response.Messages) {\n                                    showOccupationalSafetyAndHealthPackageMakeResult(response.Messages);\n                                }\n                                window.location.href = response.PackagePath;\n                            } else {\n                                $.Calvanex.showError(response.Message);\n                            }\n                        }\n\n                        generatePackageForRegistrStarted = false;\n                        undisableGenPackBtn();\n\n                        ");
            
            #line 1012 "..\..\Views\Report\Report.aspx"
            // In V2 mode the reload callback clears the table's selection once new rows arrive,
            // provided rows had been selected and the table offers clearSelected. Outside V2 mode
            // the table only reloads.
            if (Model.ReportV2) {
            
            #line default
            #line hidden
            @__output.Write("\n                            searchTable.reload(function () {\n                                if (selectedAttempts.length > 0 && typeof searchTable.clearSelected === \'function\') {\n                                    searchTable.clearSelected();\n                                }\n                            });\n                        ");
            
            #line 1017 "..\..\Views\Report\Report.aspx"
            } else {
            
            #line default
            #line hidden
            @__output.Write("\n                            searchTable.reload();\n                        ");
            
            #line 1019 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // Each status check posts the stored operation id with global: false, so jQuery's
            // global Ajax event handlers don't fire on every poll. A failed check schedules
            // another one after 2000 ms. Upload and pull keep separate operation ids, flags and
            // check actions, so both can run side by side.
            @__output.Write("\n                    }\n                });\n            });\n\n            var asyncUploadPackageForRegistryOperationId = \'\';\n\n            function checkUploadOccupationalSafetyAndHealthPackageResult(success_callback) {\n                $.ajax({\n                    url: \'");
            
            #line 1026 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("CheckUploadOccupationalSafetyAndHealthPackageResult"));
            
            #line default
            #line hidden
            @__output.Write("\',\n                    success: success_callback,\n                    dataType: \'json\',\n                    type: \'POST\',\n                    data: { asyncOperationId: asyncUploadPackageForRegistryOperationId },\n                    global: false\n                }).fail(function () {\n                    checkStateAfter2Sec(success_callback);\n                });\n            }\n\n            function checkStateAfter2Sec(success_callback) {\n                setTimeout(function () {\n                    checkUploadOccupationalSafetyAndHealthPackageResult(success_callback);\n                }, 2000);\n            }\n\n\t\t\tvar asyncPullRegistryNumbersOperationId = \'\';\n\n\t\t\tfunction checkPullRegistryNumbersResult(success_callback) {\n\t\t\t\t$.ajax({\n\t\t\t\t\turl: \'");
            
            #line 1050 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("CheckPullRegistryNumbersResult"));
            
            #line default
            #line hidden
            // The end helpers clear the started flag and the stored operation id, hide the loader
            // and re-enable their own button. reloadMainTable applies the same V2 selection rule
            // used after package generation.
            @__output.Write("\',\n\t\t            success: success_callback,\n\t\t            dataType: \'json\',\n\t\t            type: \'POST\',\n\t\t\t\t\tdata: { asyncOperationId: asyncPullRegistryNumbersOperationId },\n\t\t            global: false\n\t            }).fail(function () {\n\t\t\t\t\tcheckPullStateAfter2Sec(success_callback);\n\t            });\n\t\t\t}\n\n\t\t\tfunction checkPullStateAfter2Sec(success_callback) {\n\t\t\t\tsetTimeout(function () {\n\t\t\t\t\tcheckPullRegistryNumbersResult(success_callback);\n\t\t\t\t}, 2000);\n\t\t\t}\n\n            function endUploadPackageForRegistr() {\n                uploadPackageForRegistrStarted = false;\n                asyncUploadPackageForRegistryOperationId = \'\';\n                $.Calvanex.hideLoader();\n                undisableUploadPackBtn();\n            }\n\n\t\t\tfunction endPullRegistryNumbers() {\n\t\t\t\tpullRegistryNumbersStarted = false;\n\t\t\t\tasyncPullRegistryNumbersOperationId = \'\';\n\t\t\t\t$.Calvanex.hideLoader();\n\t\t\t\tundisablePullRegNumBtn();\n\t\t\t}\n\n            function reloadMainTable(searchTable, selectedAttempts) {\n                ");
            
            #line 1082 "..\..\Views\Report\Report.aspx"
            if (Model.ReportV2) {
            
            #line default
            #line hidden
            @__output.Write("\n                searchTable.reload(function () {\n                    if (selectedAttempts.length > 0 && typeof searchTable.clearSelected === \'function\') {\n                        searchTable.clearSelected();\n                    }\n                });\n                ");
            
            #line 1087 "..\..\Views\Report\Report.aspx"
            } else {
            
            #line default
            #line hidden
            @__output.Write("\n                searchTable.reload();\n                ");
            
            #line 1089 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // The upload handler uses the same repeat-click flag, payload and course-attempt check
            // as package generation, and shows the loader only after those checks pass.
            @__output.Write("\n            }\n\n            var uploadPackageForRegistrStarted = false;\n\n            $(\'#upload-package-for-registry-button\').on(\'click\', function () {\n                if (uploadPackageForRegistrStarted)\n                    return;\n\n                uploadPackageForRegistrStarted = true;\n                disableUploadPackBtn();\n\n                var searchTable = $(\'#search-results\').data(\'viewModel\');\n                var selectedAttempts = searchTable.selectedIds();\n\n                var data = {};\n                data[\'model.ProtocolNumber\'] = $(\'#prot-num-input\').val();\n                data[\'packageParams.CompanyId\'] = fetchCompanyId();\n                data[\'packageParams.AttemptIds\'] = selectedAttempts;\n\n                if (anyCourseAttemptsPresented(searchTable.selectedObj())) {\n                    $.Calvanex.showError(\'");
            
            #line 1111 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.PrelimProtByCourseGenNotAvailableError);
            
            #line default
            #line hidden
            @__output.Write("\');\n                    uploadPackageForRegistrStarted = false;\n                    undisableUploadPackBtn();\n                    return;\n                }\n\n                $.Calvanex.showLoader();\n            \n                $.ajax({\n                    type: \"POST\",\n                    url: \'");
            
            #line 1119 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("UploadOccupationalSafetyAndHealthPackage"));
            
            #line default
            #line hidden
            // When SuccessfullyIncludedCount is 0 the handler shows messages, ends and reloads
            // without polling. Otherwise it stores AsyncOperationId and checks every 2 seconds.
            // IsStarted true with IsFinished false schedules another check; IsStarted false with
            // IsFinished true shows the first response's messages or json.Message, ends and
            // reloads. When Success is false the handler resets its state inline.
            @__output.Write("\',\n                    data: data,\n                    traditional: true,\n                    success: function (response) {\n                        if (response) {\n                            if (response.Success) {\n                                if (response.SuccessfullyIncludedCount == 0) {\n                                    if (response.Messages) {\n                                        showOccupationalSafetyAndHealthPackageMakeResult(response.Messages);\n                                    }\n\n                                    endUploadPackageForRegistr();\n\n                                    reloadMainTable(searchTable, selectedAttempts);\n\n                                    return;\n                                }\n\n                                asyncUploadPackageForRegistryOperationId = response.AsyncOperationId;\n\n                                var successHandler = function (json) {\n                                    if (json.IsStarted && !json.IsFinished) {\n                                        checkStateAfter2Sec(successHandler);\n                                        return;\n                                    }\n\n                                    if (!json.IsStarted && json.IsFinished) {\n                                        if (json.Success) {\n                                            if (response.Messages) {\n                                                showOccupationalSafetyAndHealthPackageMakeResult(response.Messages);\n                                            }\n                                        } else {\n                                            $.Calvanex.showError(json.Message);\n                                        }\n\n                                        endUploadPackageForRegistr();\n\n                                        reloadMainTable(searchTable, selectedAttempts);\n                                    }\n                                };\n\n                                checkStateAfter2Sec(successHandler);\n                            } else {\n                                $.Calvanex.showError(response.Message);\n                                uploadPackageForRegistrStarted = false;\n                                asyncUploadPackageForRegistryOperationId = \'\';\n                                $.Calvanex.hideLoader();\n                                undisableUploadPackBtn();\n                            }\n                        }\n                    }\n                });\n            });\n\n\t\t\tvar pullRegistryNumbersStarted = false;\n\n\t\t\t$(\'#pull-registry-numbers\').on(\'click\', function () {\n\t\t\t\tif (pullRegistryNumbersStarted)\n\t\t\t\t\treturn;\n\n                pullRegistryNumbersStarted = true;\n                disablePullRegNumBtn();\n\n                var data = {};\n\n                data[\'companyId\'] = $(\'#learning-organization-step2\').val() || 0;\n\t\t\t\tdata[\'protocolNumber\'] = $(\"#protocol-number-V2-step2\").val();\n\t\t\t\t\n                $.Calvanex.showLoader();\n\n\t\t\t\tvar searchTable = $(\'#search-results\').data(\'viewModel\');\n\n\t\t\t\t$.ajax({\n\t\t\t\t\ttype: \"POST\",\n\t\t\t\t\turl: \'");
            
            #line 1188 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("PullRegistryNumbers"));
            
            #line default
            #line hidden
            // companyId falls back to 0 when the step-two company input is empty. Polling follows
            // the upload pattern. On success, a result carrying UpdateResult opens showDialogInfo,
            // guarded by $.isFunction.
            @__output.Write("\',\n\t\t\t\t\tdata: data,\n\t\t\t\t\ttraditional: true,\n\t\t\t\t\tsuccess: function (response) {\n                        if (response) {\n                            if (response.Success) {\n\t\t\t\t\t\t\t\tasyncPullRegistryNumbersOperationId = response.AsyncOperationId;\n\n\t\t\t\t\t\t\t\tvar successHandler = function (json) {\n\t\t\t\t\t\t\t\t\tif (json.IsStarted && !json.IsFinished) {\n\t\t\t\t\t\t\t\t\t\tcheckPullStateAfter2Sec(successHandler);\n\t\t\t\t\t\t\t\t\t\treturn;\n\t\t\t\t\t\t\t\t\t}\n\n\t\t\t\t\t\t\t\t\tif (!json.IsStarted && json.IsFinished) {\n\t\t\t\t\t\t\t\t\t\tif (json.Success) {\n\t\t\t\t\t\t\t\t\t\t\tif (json.UpdateResult) {\n\t\t\t\t\t\t\t\t\t\t\t\t$.isFunction(showDialogInfo) && showDialogInfo(json);\n\t\t\t\t\t\t\t\t\t\t\t}\n");
            
            #line 1205 "..\..\Views\Report\Report.aspx"
            // On failure an UpdateResult's ErrorMessage is shown in preference to the general
            // Message.
            @__output.Write("                                        } else {\n\t\t\t\t\t\t\t\t\t\t\tif (json.UpdateResult) {\n\t\t\t\t\t\t\t\t\t\t\t\t$.Calvanex.showError(json.UpdateResult.ErrorMessage);\n");
            
            #line 1207 "..\..\Views\Report\Report.aspx"
            @__output.Write("                                            } else {\n\t\t\t\t\t\t\t\t\t\t\t\t$.Calvanex.showError(json.Message);\n");
            
            #line 1209 "..\..\Views\Report\Report.aspx"
            // After polling ends the table reloads without clearing its selection. The V2 generate
            // handler stops with no message when the date is empty, and shows the required message
            // when the number is empty. It then copies the values into #protocol-form-v2, takes
            // CommissionName from the combobox text, disables its button and posts through
            // sendProtocolForm.
            @__output.Write("                                            }\n\t\t\t\t\t\t\t\t\t\t}\n\n\t\t\t\t\t\t\t\t\t\tendPullRegistryNumbers();\n\n\t\t\t\t\t\t\t\t\t\tsearchTable.reload();\n\t\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\t};\n\n\t\t\t\t\t\t\t\tcheckPullStateAfter2Sec(successHandler);\n                            } else {\n                                $.Calvanex.showError(response.Message);\n\t\t\t\t\t\t\t\tendPullRegistryNumbers();\n                            }\n                            \n\t\t\t\t\t\t}\n\t\t\t\t\t}\n\t\t\t\t});\n\t\t\t});\n\n            $(\"#generate-report-button-v2\").on(\'click\', function () {\n                var date = $(\"#protocolDate\").val(); \n                if (!date || date === \'\')\n                    return;\n\n                var protocolNumberV2Value = $(\"#protocol-number-V2\").val();\n                if (!protocolNumberV2Value) {\n                    protocolNumberV2RequiredErrorElement.show();\n                    return;\n                } else {\n                    protocolNumberV2RequiredErrorElement.hide();\n                }\n\n                $(\"#protocol-form-v2-Date\").val(date)\n                $(\"#protocol-form-v2-StrictProtocolNumberV2\").val(protocolNumberV2Value)\n                $(\"#protocol-form-v2-ProtocolNumberV2\").val(protocolNumberV2Value)\n                $(\"#protocol-form-v2-Company\").val($(\"#protocol-company\").val())\n                $(\"#protocol-form-v2-CommissionId\").val($(\"#protocol-commission\").val())\n                $(\"#protocol-form-v2-ReportId\").val($(\"#ReportId\").val())\n                $(\"#protocol-form-v2-CommissionName\").val($(\'#protocol-commission\').data(\'ui-combobox\').textBox.val())\n                $(\"#protocol-is-v2\").val(true)\n\n                disableBtn(\"#generate-report-button-v2\");\n                sendProtocolForm(\"#protocol-form-v2\", \"#generate-report-button-v2\");\n            });\n\n            $(\'#generate-report-button\').on(\'click\', function (e) {\n                if (!ValidateWithoutErrorMessage(\"#prot-num-input\")) {\n                    return;\n                }\n\n                var allResults = protocolModel.protocolAllResults();\n\n                if (allResults) {\n                    if (!ValidateWithoutErrorMessage(\"#RangeBegin\")) {\n                        return;\n                    }\n                    if (!ValidateWithoutErrorMessage(\"#RangeEnd\")) {\n                        return;\n                    }\n                }\n\n                disableBtn(\'#generate-report-button\');\n\n                var searchTable = $(\'#search-results\').data(\'viewModel\');\n                var selectedAttempts = searchTable.selectedIds();\n\n                var data = {};\n\n                data[\'model.ProtocolNumber\'] = $(\'#prot-num-input\').val();\n\n                data[\'model.SelectedAttemptTypes\'] = $(\"#attempt-types\").val();\n\n                if (allResults) {\n                    for (var property in searchModel.searchData) {\n                        if (searchModel.searchData.hasOwnProperty(property)) {\n                            if (property === \'__callback\')\n                                continue;\n\n                            var prop = searchModel.searchData[property];\n                            if (typeof prop === \'function\') {\n                                var value = prop();\n                                if (value != null) {\n                                    data[\'model.\' + property] = value;\n                                }\n                            }\n                        }\n                    }\n\n                    var table = $(\'#search-results\').data(\'viewModel\');\n\n                    $(\"#sort-column\").val(table.sorting().name);\n                    $(\"#sort-asc\").val(table.sorting().asc);\n\n                    data[\'model.SortColumn\'] = table.sorting().name;\n                    data[\'model.SortAsc\'] = table.sorting().asc;\n                } else {\n                    data.attempts = selectedAttempts;\n                }\n\n                var textBoxText = $(\'#protocol-commission\').data(\'ui-combobox\').textBox.val();\n                protocolModel.protocolCommissionName(textBoxText);\n\n                if (allResults || selectedAttempts.length > 0) {\n                    $.ajax({\n                        type: \"POST\",\n                        url: \"");
            
            #line 1294 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("SetProtocolNumberToAttempts", "ReportGenerator"));
            
            #line default
            #line hidden
            // The classic handler copies every non-null, function-valued searchData member under a
            // "model." prefix in all-results mode, skipping __callback, and adds the table's sort.
            // Otherwise it sends the selected ids as attempts. If either gives something to
            // number, SetProtocolNumberToAttempts runs first and the file is generated only when
            // it succeeds. With nothing selected and all-results off, the file is generated
            // directly. The table reloads after the download.
            @__output.Write("\",\n                        traditional: true,\n                        data: data,\n                        success: function () {\n                            sendProtocolForm(\'#protocol-form\', \'#generate-report-button\', function () {\n                                searchTable.reload();\n                            });\n                        }\n                    });\n                } else {\n                    sendProtocolForm(\'#protocol-form\', \'#generate-report-button\', function () {\n                        searchTable.reload();\n                    });\n                }\n            });\n\n            $(\'#profiles-dialog\').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                height: 650,\n                minHeight: 650,\n                title: \'");
            
            #line 1313 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);
            
            #line default
            #line hidden
            @__output.Write("\',\n                resizable: false,\n                modal: true,\n                buttons: {\n                    \'");
            
            #line 1316 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            
            #line default
            #line hidden
            // Choose sets the count from the table's selection and stores a slice(0) copy of the
            // ids, so the observable holds its own array rather than the table's.
            @__output.Write("\': function () {\n                        var table = $(\'#profiles-table\').data(\'viewModel\');\n                        var selectedIds = table.selectedIds();\n\n                        selectedIds.length > 0 ? searchModel.profileCount(selectedIds.length) : searchModel.profileCount(0);\n\n                        searchModel.searchData.ProfileIds(selectedIds.slice(0));\n                        $(this).olimpdialog(\'close\');\n                    },\n                    \'");
            
            #line 1323 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            
            #line default
            #line hidden
            // onOpen clears the profile name filter and tags, requests all profiles, preselects a
            // copy of the current ids and re-centres after loading. sendProtocolForm posts the
            // form as multipart FormData; contentType false leaves the boundary to the browser. It
            // saves the reply as a text/xml Blob under the Content-Disposition name, so
            // filename="p.xml" gives p.xml and a missing header gives downloaded-file. complete
            // re-enables the button after success or failure, and callback runs only on success.
            @__output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n                    }\n                },\n                onOpen: function (event) {\n                    $(\'.hide-elements\').removeClass(\'hide-elements\');\n                    var profileTableModel = ko.dataFor($(\'#profiles-table-form\')[0]);\n                    profileTableModel.searchData.ProfileName(\'\');\n                    $(\'#profiles-tags-list\').data(\'ui-multiselect\').clear();\n\n                    var table = $(\'#profiles-table\').data(\'viewModel\');\n                    table.requestData({});\n                    table.selectedIds(searchModel.searchData.ProfileIds().slice(0));\n\n                    table.load(function () {\n                        var dialog = event.uiDialog[0];\n                        $(dialog).position({ my: \"center\", at: \"center\", collision: \"fit\", of: window });\n                    });\n\n                    $(\'#profiles-dialog\').css(\'min-height\', \'0\');\n                }\n            });\n\n            $(\'#profiles-dialog-btn\').click(function () {\n                $(\'#profiles-dialog\').olimpdialog(\'open\');\n            });\n\n            setProtNumComboboxDefault();\n        });\n\n        function sendProtocolForm(formSelector, btnSelector, callback) {\n            let form = $(formSelector);\n            $.ajax({\n                type: form.attr(\'method\'),\n                url: form.attr(\'action\'),\n                data: new FormData(form[0]),\n                cache: false,\n                contentType: false,\n                processData: false,\n                success: function (data, status, response) {\n                    let blob = new Blob([data], { type: \'text/xml\' });\n                    const contentDisposition = response.getResponseHeader(\'Content-Disposition\');\n                    let filename = \'downloaded-file\';\n                    if (contentDisposition) {\n                        const matches = /filename[^;=\\n]*=(([\'\"]).*?\\2|[^;\\n]*)/.exec(contentDisposition);\n                        if (matches != null && matches[1]) {\n                            filename = matches[1].replace(/[\'\"]/g, \'\');\n                        }\n                    }\n                    let url = URL.createObjectURL(blob);\n                    let a = document.createElement(\'a\');\n                    a.href = url;\n                    a.download = filename;\n                    a.click()\n                    window.URL.revokeObjectURL(url);\n                    if (callback)\n                        callback();\n                },\n                complete: function () {\n                    enableBtn(btnSelector);\n                }\n            });\n        }\n\n        function disableBtn(selector) {\n            var button = $(selector);\n            button.prop(\"disabled\", true);\n            button.addClass(\"calvanex-button-disabled\");\n        }\n\n        function enableBtn(selector) {\n            var button = $(selector);\n            button.prop(\"disabled\", false);\n            button.removeClass(\"calvanex-button-disabled\");\n        }\n\n        function disableGenPackBtn() {\n            var button = $(\'#generate-package-for-registry-button\');\n            button.prop(\"disabled\", true);\n            button.addClass(\"calvanex-button-disabled\");\n        }\n\n        function undisableGenPackBtn() {\n            var button = $(\'#generate-package-for-registry-button\');\n            button.prop(\"disabled\", false);\n            button.removeClass(\"calvanex-button-disabled\");\n        }\n\n        function disableUploadPackBtn() {\n            var button = $(\'#upload-package-for-registry-button\');\n            button.prop(\"disabled\", true);\n            button.addClass(\"calvanex-button-disabled\");\n        }\n\n        function undisableUploadPackBtn() {\n            var button = $(\'#upload-package-for-registry-button\');\n            button.prop(\"disabled\", false);\n            button.removeClass(\"calvanex-button-disabled\");\n        }\n\n\t\tfunction disablePullRegNumBtn() {\n\t\t\tvar button = $(\'#pull-registry-numbers\');\n\t\t\tbutton.prop(\"disabled\", true);\n\t\t\tbutton.addClass(\"calvanex-button-disabled\");\n\t\t}\n\n\t\tfunction undisablePullRegNumBtn() {\n\t\t\tvar button = $(\'#pull-registry-numbers\');\n\t\t\tbutton.prop(\"disabled\", false);\n\t\t\tbutton.removeClass(\"calvanex-button-disabled\");\n\t\t}\n\n        function anyCourseAttemptsPresented(selectedAttempts) {\n            return selectedAttempts.some(x => !x.IsProfileAttempt());\n        }\n\n        function isReportV2Page() {\n            ");
            
            #line 1457 "..\..\Views\Report\Report.aspx"
            // In V2 mode the server writes "return true;" ahead of the "return false;" that
            // follows, so the first return wins. anyCourseAttemptsPresented is true when any
            // selected row's IsProfileAttempt() is false, and false for an empty selection.
            if (Model.ReportV2) {
            
            #line default
            #line hidden
            @__output.Write("\n            return true;\n            ");
            
            #line 1459 "..\..\Views\Report\Report.aspx"
            }
            
            #line default
            #line hidden
            // setProtNumComboboxDefault presets the numerator only when the .prot-num combobox
            // data exists, which is only when that picker was written. massPrint is assigned
            // without var, making it a global with the same name both print table actions carry.
            // It finds the print buttons by comparing their text with the two localized labels.
            @__output.Write("\n            return false;\n        }\n\n        function setProtNumComboboxDefault() {\n\n            var protNumComboboxData = $(\'.prot-num\').data(\'ui-combobox\');\n            var defaultProtNumLabel = $(\'#DefaultProtNumLabel\')[0].value;\n            var defaultProtNumValue = $(\'#DefaultProtNumValue\')[0].value;\n\n            if (protNumComboboxData != undefined)\n                protNumComboboxData.setSelectedItem(defaultProtNumLabel, defaultProtNumValue);\n        }\n\n        massPrint = function (model) {\n\n            var printButtons = $(\'#search-results .calvanex-button\').filter(function () {\n                return this.innerText === \'");
            
            #line 1476 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.Print);
            
            #line default
            #line hidden
            @__output.Write(@"'
                    || this.innerText === '");
            
            #line 1477 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.PrintByPages);
            
            #line default
            #line hidden
            // this.style.class chooses by-pages output. Both print buttons stay disabled while the
            // request runs. Only selected rows whose IsProfileAttempt() is false contribute their
            // Id() values.
            @__output.Write(@"';
            });

            var splitResultsByPages = this.style.class === 'mass-print-by-pages';

            $(printButtons).prop(""disabled"", true);
            $(printButtons).addClass(""calvanex-button-disabled"");

            var selectedNotSaveToProtocolIds = model.selectedObj
                .filter(function (e) {
                    return !e.IsProfileAttempt();
                })
                .map(function (e) {
                    return e.Id();
                });

            if (selectedNotSaveToProtocolIds < 1) {
                $.Calvanex.showWarning('");
            
            #line 1493 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.NoExamSelected);
            
            #line default
            #line hidden
            // The warning path re-enables both print buttons before returning, so the user can
            // pick rows and try again.
            @__output.Write(@"');

                $(printButtons).prop(""disabled"", false);
                $(printButtons).removeClass(""calvanex-button-disabled"");

                return;
            }

            $.ajax({
                type: ""POST"",
                url: """);
            
            #line 1501 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("GetProtocolsPrintFileName", "Archive"));
            
            #line default
            #line hidden
            // The ids, the sort name and direction (empty strings when model.sorting is undefined)
            // and the by-pages flag go to GetProtocolsPrintFileName, with arrays sent as repeated
            // keys. Both buttons are re-enabled when the reply arrives. If it carries fileName,
            // the browser navigates to GetProtocolsPrintFile with that name encoded by $.param.
            @__output.Write(@""",
                data: {
                    AttemptIds: selectedNotSaveToProtocolIds,
                    SortByColumn: model.sorting === undefined ? """" : model.sorting.name,
                    SortAsc: model.sorting === undefined ? """" : model.sorting.asc,
                    SplitResultsByPages: splitResultsByPages
                },
                traditional: true,
                success: function (response) {
                    $(printButtons).prop(""disabled"", false);
                    $(printButtons).removeClass(""calvanex-button-disabled"");

                    if (response.fileName) {
                        window.location.href = """);
            
            #line 1514 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("GetProtocolsPrintFile", "Archive"));
            
            #line default
            #line hidden
            // Applying a numerator first resets the validation styling, then posts the combobox's
            // visible text as the lookup filter.
            @__output.Write("\" + \"?\" + $.param({ fileName: response.fileName });\n                    }\n                }\n            });\n        }\n\n        $(\'.apply-prot-num\').click(function () {\n            $(\'.validation-message.multiline-validation-message\')\n                .removeClass(\'field-validation-error\')\n                .addClass(\'field-validation-valid\');\n            $(\'.apply-prot-num-wrap\').css(\'vertical-align\', \'middle\');\n            $(\'.prot-num-input-wrap\').css({ \'vertical-align\': \'middle\', \'padding-top\': \'6px\' });\n\n            var comboboxSelectedValue = $(\'.prot-num-wrap table input\')[0].value; \n\n            $.post(\'");
            
            #line 1530 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("LookupProtocolNumerator", "ProtocolNumerators"));
            
            #line default
            #line hidden
            // When the options come back, the handler re-reads the key from the underlying element
            // and the visible text. It accepts only an option whose value and label both match. A
            // match asks GenerateProtocolName for a name and writes it into #prot-num-input. Empty
            // text leaves selectedItemJson as '' and shows the error styling.
            @__output.Write("\', { filter: comboboxSelectedValue })\n                .done(function (filteredComboboxOptions) {\n                    var comboboxSelectedKey = $(\'.prot-num\').data(\'ui-combobox\').element[0].value;\n                    var comboboxSelectedValue = $(\'.prot-num-wrap table input\')[0].value; \n\n                    var selectedItemJson = \'\';\n                    if (comboboxSelectedValue !== \'\')\n                        selectedItemJson = filteredComboboxOptions.find(item =>\n                            item.value === comboboxSelectedKey && \n                            item.label === comboboxSelectedValue);\n\n                    if (selectedItemJson !== undefined && selectedItemJson !== \'\') {\n                        $.post(\'/Admin/ProtocolNumerators/GenerateProtocolName\', { protNumId: comboboxSelectedKey }, function (resultJson) {\n                            $(\'#prot-num-input\').val(resultJson.protocolName);\n                        });\n                    } else {\n                        $(\'.validation-message.multiline-validation-message\')\n                            .removeClass(\'field-validation-valid\')\n                            .addClass(\'field-validation-error\');\n                        $(\'.apply-prot-num-wrap\').css(\'vertical-align\', \'top\');\n                        $(\'.prot-num-input-wrap\').css({ \'vertical-align\': \'top\', \'padding-top\': \'10px\' });\n                    }\n                });\n        });\n\n        $(\'#load-registry-form\').submit(function (e) {\n            if (!$(\"#RegistryFile\").valid())\n                return;\n\n            var formData = new FormData();\n            formData.append(\'fileRegistry\', $(\"#RegistryFile\").prop(\'files\')[0]);\n\n            $.ajax({\n                type: \"POST\",\n                url: \"");
            
            #line 1570 "..\..\Views\Report\Report.aspx"
            @__output.Write(Url.Action("UploadFromRegistryFile", "ReportV2"));
            
            #line default
            #line hidden
            // On success the registry upload reloads the table and, when showDialogInfo exists,
            // opens it; that call reads response.UpdateResult. preventDefault stops the browser's
            // own submission. togglePreviewBlock toggles the .photo-preview-block found under the
            // hovered element's parent.
            @__output.Write("\",\n                cache: false,\n                contentType: false,\n                processData: false,\n                data: formData,\n                dataType: \'json\',\n                success: function (response) {\n                    if (response.Success) {\n                        var searchTable = $(\'#search-results\').data(\'viewModel\');\n                        searchTable.reload();\n\n                        $.isFunction(showDialogInfo) && showDialogInfo(response);\n                    }\n                }\n            });\n            e.preventDefault();\n        });\n\n        function togglePreviewBlock(event) {\n            var domEl = $(event.target);\n            var previewBlock = domEl.parent().find(\'.photo-preview-block\');\n            previewBlock.toggle();\n        }\n\n        function showDialogInfo(obj) {\n            var dialog = $(\'#info-dialog\'),\n                container = $(\'#info-dialog>div.container\');\n            dialog.olimpdialog({\n                title: \'");
            
            #line 1600 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.TitleUploadRegNumberResult);
            
            #line default
            #line hidden
            // showDialogInfo reconfigures the dialog on each call and needs obj.UpdateResult to be
            // present. UpdateCount is written first. InvalidRows, when present, are listed under
            // the MinTrudRequiredFieldsTitle header. NotUpdate rows add their RegistryNumber and
            // FullName as two lines. Those server strings go in through .text(), so they appear as
            // literal text rather than being parsed as markup.
            @__output.Write("\',\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                width: 600,\n                fixedHeight: 0.4,\n                buttons: {\n                    \'");
            
            #line 1607 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.Close);
            
            #line default
            #line hidden
            @__output.Write("\': function () { $(this).olimpdialog(\'close\'); }\n                }\n            });\n\n            container.empty();\n            container.append(\'<div class=\"report-row\">\' + \'");
            
            #line 1611 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.UpdatedCount);
            
            #line default
            #line hidden
            @__output.Write("\' + obj.UpdateResult.UpdateCount + \'</div>\');\n\n            if (!!obj.UpdateResult.InvalidRows && obj.UpdateResult.InvalidRows.length > 0) {\n                container.append(\'<div class=\"report-row-red\">\' + \'");
            
            #line 1614 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.Domain.Report.MinTrudRequiredFieldsTitle);
            
            #line default
            #line hidden
            @__output.Write("\' + \'</div>\');\n\n                obj.UpdateResult.InvalidRows.forEach(function (invalidRowMessage) {\n                    container.append($(\'<div class=\"report-row-first\"></div>\').text(invalidRowMessage));\n                });\n            }\n            \n            if (!!obj.UpdateResult.NotUpdate && obj.UpdateResult.NotUpdate.length > 0) {\n                container.append(\'<div class=\"report-row-red\">\' + \'");
            
            #line 1620 "..\..\Views\Report\Report.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.NotFound);
            
            #line default
            #line hidden
            @__output.Write("\' + \'</div>\');\n                \n                obj.UpdateResult.NotUpdate.forEach(function (row) {\n                    container.append($(\'<div class=\"report-row-first\"></div>\').text(row.RegistryNumber));\n                    container.append($(\'<div class=\"report-row-last\"></div>\').text(row.FullName));\n                });\n            }\n\n            dialog.olimpdialog(\'open\');\n        }\n    </script>\n");
        }
        
        /// <summary>
        /// Builder callback for the content template. It makes __Render__bctrl_13 the container's
        /// render method, so that method writes the container's output.
        /// </summary>
        private void @__BuildControl__bctrl_13(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_13));
        }
        
        /// <summary>
        /// Order matters here. The base initialization runs first, then the string resource
        /// pointer, then the control tree, which sets the master, the culture and the content
        /// template. The shared dependency list is added after that, and request validation is
        /// turned on last.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Activity.Views.Report.ReportPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Activity.Views.Report.ReportPage.@__fileDependencies);
            // ValidateInput turns on request validation, so later reads of Form, QueryString or
            // Cookies holding potentially dangerous content throw HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance of the page type.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1968269442;
        }
        
        /// <summary>
        /// Empty static constructor. The static fields keep their default values, false, null and
        /// 0, until an instance constructor or property setter changes them.
        /// </summary>
        static ReportPage()
        {
        }
    }
}
