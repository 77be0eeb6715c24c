/*
 * Renders the test-templates index page into three master-page placeholders: a style block, a
 * script area with confirmation modals, and the main content. The main content holds the templates
 * table, the filter block and the edit-dialog scripts. The constructor fixes the page path and,
 * while the static flag is unset, stores the file dependencies in a static field.
 * FrameworkInitialize then builds the control tree; each content template's build method attaches
 * a render delegate that writes the markup when the master page renders. Static fields are shared
 * by every instance, and browser functions written here are called by name from dialog options and
 * templates written further down.
 */
#pragma warning disable 1591

namespace Calvanex.CoursesManager.Views.GeneratorTests {
    
    
    /// <summary>
    /// Strongly typed to GeneratorTestsIndexViewModel, so Model in the render methods exposes the
    /// permission flags (AllowGenerateUserTests, AllowRemoveUserTests, AllowViewCourses,
    /// ExcludeForOlimpoks) and the Status and CourseType values read by the filter dropdowns.
    /// IRequiresSessionState gives the request read-write session access.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the dependency list has been built; while it is true, new instances skip
        /// rebuilding and reuse the stored dependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize with offset 0; being static,
        /// every instance passes the same object.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the master page path and the view path, created in the constructor and
        /// attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Backs the AutoHandlers property; as a static it holds one value for all instances, so a
        /// set through any page is seen by the others.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Runs for each page instance. The virtual path is assigned every time, but the dependency
        /// array is built only while the static flag is still false.
        /// </summary>
        public IndexPage() {
            string[] dependencies;
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/Views/GeneratorTests/Index.aspx";
            if ((global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__initialized == false)) {
                dependencies = new string[2];
                // The master page is listed with a root-relative path, while the view uses the
                // tilde app-relative form. Both strings go to GetWrappedFileDependencies as
                // written, and the first names the same master file that __BuildControlTree
                // assigns to MasterPageFile.
                dependencies[0] = "/Views/Shared/Courses.master";
                dependencies[1] = "~/Views/GeneratorTests/Index.aspx";
                global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set after the dependency field is stored, so the stored value is in
                // place before later instances start skipping this block.
                global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Obsolete but still overridden, so reads and writes go to the shared static counter
        /// rather than to per-instance state.
        /// </summary>
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Casts the request's application object to the HttpApplication base type, so any
                // application subclass passes the cast.
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Hard cast of the request profile: if the configured profile is not a
                // DefaultProfile, reading this property throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize with this page as the argument. It sets the master page
        /// and culture, then registers the three content templates by placeholder name. Each name
        /// is matched against a content placeholder ID in the master page, so the strings here and
        /// in Courses.master must agree for the content to appear.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage @__ctrl) {
            #line 1 "Index.aspx"
            // Assigned during FrameworkInitialize. This is before PreInit, the last point at which
            // ASP.NET accepts a MasterPageFile change.
            this.MasterPageFile = @"/Views/Shared/Courses.master";
            
            #line default
            #line hidden
            #line 1 "Index.aspx"
            // Lets an override set the thread culture before any template renders.
            // CurrentUICulture.Name is later written into each modal's locale attribute, so it
            // reflects whatever this step chose.
            this.InitializeCulture();
            
            #line default
            #line hidden
            // Only a builder is registered here. __BuildControl__control4 runs when the master
            // page instantiates the CSS placeholder, not at this point.
            this.AddContentTemplate("Calvanex_Courses_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control4)));
            // Parser accessor on the page itself, used to append the whitespace literals that sit
            // between the content regions.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 38 "Index.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            // Script placeholder. Its build method attaches __Render__control5, so the modals and
            // the init call are written during rendering, when Url and the current culture are
            // available.
            this.AddContentTemplate("Calvanex_Courses_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control5)));
            
            #line 157 "Index.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            // Main content placeholder. __Render__control6 writes the table, the filter block and
            // all dialog logic.
            this.AddContentTemplate("Calvanex_Courses_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control6)));
        }
        
        /// <summary>
        /// Builds the CSS content as one static literal, so nothing in it depends on the model or
        /// the request.
        /// </summary>
        private void @__BuildControl__control4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 3 "Index.aspx"
            // .hide-elements keeps the dialog containers and the filter block hidden in the
            // initial markup. span.empty-action is a 13 by 13 pixel blank that the row templates
            // write instead of an icon, so the action columns keep their width.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style>\r\n        .hide-elements {\r\n            display: none;\r\n        }\r\n\r\n        span.empty-action {\r\n            width: 13px;\r\n            height: 13px;\r\n        }\r\n    </style>\r\n"));
        }
        
        /// <summary>
        /// Writes the script-area content, and the order matters. Client validation and the
        /// platform extensions come first, then three confirmation modals with fixed ids, then the
        /// init call that receives the server action URLs.
        /// </summary>
        private void @__Render__control5(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");

    // Enables client validation on this view's HtmlHelper before any partial or field helper
    // renders further down.
    Html.EnableClientValidation();
    // Called with this.Platform and a fixed path string before any modal markup is written.
    Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/courses-manager/generator-tests/index/layout/js");

            
            #line default
            #line hidden
            // Deactivate-test modal. All three modals repeat the same attribute set: a message, an
            // optional message, a locale taken from the current UI culture, and localized cancel
            // and confirm titles. Each wrapper id differs from its modal-id only by the Wrapper
            // suffix.
            @__w.Write("<calvanex-modal-confirm\r\n        id=\"modalDeactivateTestConfirmWrapper\"\r\n        modal-id=\"modalDeactivateTestConfirm\"\r\n        image=\"alert\"\r\n        message=\"");
            
            #line 45 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TestDeactivateConfirm);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        optional-message=\"");
            
            #line 46 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        locale=\"");
            
            #line 47 "Index.aspx"
            // Culture name is read at render time, after InitializeCulture has run, so the modal's
            // locale follows the request's UI culture.
            @__w.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        cancel-button-title=\"");
            
            #line 48 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.Back);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        confirm-button-title=\"");
            
            #line 49 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.Continue);
            
            #line default
            #line hidden
            // Generate-tickets modal shows the overwrite warning. Its confirm title reuses the
            // Continue resource, as the deactivate modal does.
            @__w.Write("\">\r\n    </calvanex-modal-confirm>\r\n\r\n    <calvanex-modal-confirm\r\n        id=\"modalGenerateT" +
            "icketsConfirmWrapper\"\r\n        modal-id=\"modalGenerateTicketsConfirm\"\r\n        image=\"alert" +
            "\"\r\n        message=\"");
            
            #line 56 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TestOverwrittenConfirm);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        optional-message=\"");
            
            #line 57 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        locale=\"");
            
            #line 58 "Index.aspx"
            @__w.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        cancel-button-title=\"");
            
            #line 59 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.Back);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        confirm-button-title=\"");
            
            #line 60 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.Continue);
            
            #line default
            #line hidden
            // Delete-template modal has no image attribute, unlike the two above, and uses the
            // Delete resource as its confirm title.
            @__w.Write("\">\r\n    </calvanex-modal-confirm>\r\n\r\n    <calvanex-modal-confirm\r\n        id=\"modalDel" +
            "eteTemplateConfirmWrapper\"\r\n        modal-id=\"modalDeleteTemplateConfirm\"\r\n        messag" +
            "e=\"");
            
            #line 66 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TemplateRemoveConfirmMessage);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        optional-message=\"");
            
            #line 67 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        locale=\"");
            
            #line 68 "Index.aspx"
            @__w.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        cancel-button-title=\"");
            
            #line 69 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.Back);
            
            #line default
            #line hidden
            @__w.Write("\"\r\n        confirm-button-title=\"");
            
            #line 70 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.Delete);
            
            #line default
            #line hidden
            // The init call gets three URLs by position: DeleteTickets, GenerateTickets,
            // DeleteTemplate. Each comes from Url.Action against the current controller route, so
            // swapping the order here gives each handler the wrong endpoint.
            @__w.Write("\">\r\n    </calvanex-modal-confirm>\r\n\r\n    <script type=\"text/javascript\">\r\n        $.O" +
            "limp.CoursesManager.GeneratorTests.Index.init(\'");
            
            #line 74 "Index.aspx"
            @__w.Write(base.Url.Action("DeleteTickets"));
            
            #line default
            #line hidden
            @__w.Write("\', \'");
            
            #line 74 "Index.aspx"
            @__w.Write(base.Url.Action("GenerateTickets"));
            
            #line default
            #line hidden
            @__w.Write("\', \'");
            
            #line 74 "Index.aspx"
            @__w.Write(base.Url.Action("DeleteTemplate"));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Attaches the render method instead of adding child controls, so the script content is
        /// produced only at render time.
        /// </summary>
        private void @__BuildControl__control5(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control5));
        }
        
        /// <summary>
        /// Writes the main content. The edit-dialog markup is rendered only for users allowed to
        /// generate tests. The script block, the course tree, the profile and tag dialogs, the row
        /// templates, the filter and the table are written for everyone, and the table's action
        /// lists decide which dialogs can be reached.
        /// </summary>
        private void @__Render__control6(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Two separate parameter expressions, both named m, back the hand-built lambdas m =>
            // m.Status and m => m.CourseType passed to DropDownListFor further down; each lambda
            // uses its own parameter.
            System.Linq.Expressions.ParameterExpression statusModelParameter = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel), "m");
            System.Linq.Expressions.ParameterExpression courseTypeModelParameter = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel), "m");
            @__w.Write("\r\n    ");

        // Gates both the Edit and the MassEdit partials. Without this permission #edit-dialog is
        // not written, and the edit row action below is not added either.
        if (Model.AllowGenerateUserTests)
        {

            
            #line default
            #line hidden
            @__w.Write("<div id=\"edit-dialog\" class=\"hide-elements\">\r\n            ");
            
            #line 160 "Index.aspx"
            // The Edit partial receives only the AllowViewCourses flag. The dialog's data is
            // loaded later from GetTemplate through the EditAction's LoadModelUrl.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(base.Html)), @"Edit", new Calvanex.CoursesManager.ViewModels.TestTemplateEditViewModel
            {
                AllowViewCourses = Model.AllowViewCourses
            });
            
            #line default
            #line hidden
            @__w.Write("</div>\r\n        ");

            // The MassEdit partial is rendered outside #edit-dialog with an empty view model.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(Html)), "MassEdit", new Calvanex.CoursesManager.ViewModels.TestTemplateMassEditViewModel());
        }

            
            #line default
            #line hidden
            // showPercentageError shows #percentage-validation when passed false and hides it
            // otherwise. checkPercentage picks its rule by the checked MaterialCourseType radio.
            // For Tag, the value is valid only when TagId is above 0. Otherwise
            // #topic-distribution-type decides: PercentageRatio checks the percentage boxes, and
            // TicketsCountRatio checks them against QuestionsInTicket. If the type is not Tag and
            // neither ratio is selected, isValid stays undefined and onSubmit treats it as
            // invalid. removeCoursesDuplicates keeps the first item for each key value; guids a,
            // b, a yield a, b.
            @__w.Write("<script type=\"text/javascript\">\r\n        function showPercentageError(isValid) {\r\n      " +
            "      var validationField = $(\'#percentage-validation\');\r\n            if (!isValid" +
            ") {\r\n                validationField.show();\r\n            } else {\r\n                " +
            "validationField.hide();\r\n            }\r\n        }\r\n\r\n        function checkPercenta" +
            "ge() {\r\n            var isValid, message,\r\n                textBoxes = $(\'#edit-dialo" +
            "g .percentage\'),\r\n                distributionType = $(\'#topic-distribution-type\').va" +
            "l(),\r\n                type = $(\'#MaterialCourseType input[type=radio][name=\"MaterialCour" +
            "seType\"]:checked\').val();\r\n\r\n            if (type == \"Tag\") {\r\n                isValid " +
            "= $(\'#TagId\').val() > 0;\r\n                message = !isValid ? $.i18n.t(\'generateByTagE" +
            "rror\') : \'\';\r\n            } else if (distributionType === \'PercentageRatio\') {\r\n    " +
            "            isValid = isValidPecentageFields(textBoxes);\r\n                message = !i" +
            "sValid ? $.i18n.t(\'generatePercentageRatio\') : \'\';\r\n            } else if (distributio" +
            "nType === \'TicketsCountRatio\') {\r\n                isValid = isValidPecentageFields(textB" +
            "oxes, parseInt($(\'#QuestionsInTicket\').val()));\r\n                message = !isValid ? $." +
            "i18n.t(\'generateTicketsCountRatio\') : \'\';\r\n            }\r\n\r\n            $(\'#percentag" +
            "e-validation\').text(message);\r\n\r\n            return isValid;\r\n        }\r\n\r\n        " +
            "function removeCoursesDuplicates(inputArray, key) {\r\n            var seen = {};\r\n        " +
            "    var out = [];\r\n            var len = inputArray.length;\r\n            var j = 0;\r\n   " +
            "         for (var i = 0; i < len; i++) {\r\n                var keyValue = inputArray[i][ke" +
            "y];\r\n                if (seen[keyValue] !== 1) {\r\n                    seen[keyValue]" +
            " = 1;\r\n                    out[j++] = inputArray[i];\r\n                }\r\n            }" +
            "\r\n            return out;\r\n        }\r\n\r\n        var ticketsAmountOldValue = 10;\r\n " +
            "       var prevSelectedTypeIsTag = false;\r\n\r\n        function showInfoRow(type, name, hasE" +
            "rror) {\r\n            if (!prevSelectedTypeIsTag) {\r\n                ticketsAmountOldVa" +
            "lue = $(\'#TicketsAmount\').val();\r\n            }\r\n\r\n            switch (type) {\r\n        " +
            "        case \'Course\':\r\n                    $(\'#name-row-firstcell\').text(\'");
            
            #line 233 "Index.aspx"
            // Inside showInfoRow, ticketsAmountOldValue starts at 10 to match the New row default
            // and keeps the last TicketsAmount entered outside Tag mode. Tag forces the field to 1
            // and disables it; the other cases restore the saved value and re-enable the field.
            // Example: enter 25, pick Tag, and the field shows 1 and is disabled; pick Course, and
            // because the flag prevents saving the 1, the field shows 25 again.
            @__w.Write(Calvanex.I18N.Calvanex.Courses.Course);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#name-row-span\').text(name);\r\n                    $" +
            "(\'#material-type-firstcell\').text(\'");
            
            #line 235 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.Themes);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#courses-count\').hide();\r\n                    $(\'#" +
            "TicketsAmount\').val(ticketsAmountOldValue).prop(\'disabled\', false);\r\n                 " +
            "   prevSelectedTypeIsTag = false;\r\n\r\n                    break;\r\n                case \'Cou" +
            "rses\':\r\n                    $(\'#name-row-firstcell\').text(\'");
            
            #line 240 "Index.aspx"
            // The Courses case clears the name span and, unlike the other cases, leaves
            // #courses-count alone so that onMaterialSelected can fill and show it.
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CoursesText);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#name-row-span\').text(\'\');\r\n                    $(" +
            "\'#material-type-firstcell\').text(\'");
            
            #line 242 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CoursesText);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#TicketsAmount\').val(ticketsAmountOldValue).pro" +
            "p(\'disabled\', false);\r\n                    prevSelectedTypeIsTag = false;\r\n\r\n        " +
            "            break;\r\n                case \'Profile\':\r\n                    $(\'#name-ro" +
            "w-firstcell\').text(\'");
            
            #line 247 "Index.aspx"
            // The Profile case appends the refresh icon only when the dialog's isNew data is not
            // strictly true.
            @__w.Write(Calvanex.I18N.Calvanex.Courses.ProfileName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#name-row-span\').text(name);\r\n                    $" +
            "(\'#material-type-firstcell\').text(\'");
            
            #line 249 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CoursesText);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#courses-count\').hide();\r\n                    $(\'#" +
            "TicketsAmount\').val(ticketsAmountOldValue).prop(\'disabled\', false);\r\n                 " +
            "   prevSelectedTypeIsTag = false;\r\n\r\n                    if ($(\"#edit-dialog\").data(\"is" +
            "New\") !== true)\r\n                        addUpdateButton();\r\n\r\n                    bre" +
            "ak;\r\n                case \'Tag\':\r\n                    $(\'#name-row-firstcell\').text(\'" +
            "");
            
            #line 261 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TagName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                    $(\'#name-row-span\').text(name);\r\n                    $" +
            "(\'#material-type-firstcell\').text(\'");
            
            #line 263 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TagName);
            
            #line default
            #line hidden
            // After the switch, an empty name sets the selector's bottom margin to 0px and any
            // other name sets it to 12px. When hasError is falsy, the dialog error text and the
            // percentage message are hidden, so callers that pass no third argument also clear old
            // errors.
            @__w.Write("\');\r\n                    $(\'#courses-count\').hide();\r\n                    $(\'#" +
            "TicketsAmount\').val(\"1\").prop(\'disabled\', true);\r\n                    prevSelectedTyp" +
            "eIsTag = true;\r\n\r\n                    break;\r\n                default:\r\n               " +
            "     break;\r\n            }\r\n\r\n            var marginSize = name == \'\' ? \'0px\' : \'12px" +
            "\';\r\n            $(\'.select-type\').css(\'margin-bottom\', marginSize)\r\n\r\n            if " +
            "(!hasError) {\r\n                $(\'#edit-dialog span.dialog-error-message\').hide();\r\n   " +
            "             showPercentageError(true);\r\n            }\r\n        }\r\n\r\n        function" +
            " addUpdateButton() {\r\n            $(\"#material-type-firstcell\").append(\"<i id=\'icon-pr" +
            "ofile-update\' class=\'icon icon-update\' title=\'");
            
            #line 290 "Index.aspx"
            // addUpdateButton appends the refresh icon to the material-type cell. Its click
            // re-posts GetProfileCourses with the template Id and ProfileId and then rebuilds the
            // distribution rows.
            @__w.Write(Calvanex.I18N.Calvanex.Courses.UpdateCourseTitle);
            
            #line default
            #line hidden
            @__w.Write("\'></i>\");\r\n            $(\"#material-type-firstcell #icon-profile-update\")." +
            "on(\'click\', function () {\r\n                showPercentageError(true);\r\n              " +
            "  var model = ko.dataFor($(\'#edit-dialog div.edit-action-content-wrapper\')[0]);\r\n       " +
            "         var distributionType = $(\'#topic-distribution-type\').val();\r\n                v" +
            "ar ticketsCountRatio = distributionType === \'TicketsCountRatio\';\r\n\r\n                $.p" +
            "ost(\'");
            
            #line 297 "Index.aspx"
            @__w.Write(base.Url.Action("GetProfileCourses"));
            
            #line default
            #line hidden
            // Rows are split evenly with the remainder on the last row: each row gets floor(100 /
            // n), and the last gets 100 minus the others. Three courses give 33, 33, 34; six give
            // 16 five times and then 20. In TicketsCountRatio mode every Percent is 0 instead.
            @__w.Write("\', { branchId: model.Id(), profileId: model.ProfileId() }, function (json) {\r\n   " +
            "                 var defaultPercent = Math.floor(100 / json.length),\r\n               " +
            "     lastPercent = 100 - (defaultPercent * (json.length - 1));\r\n\r\n                    $(" +
            "\'#materials-distribution\').data(\'viewModel\').setRows({\r\n                        rows" +
            "Count: json.length,\r\n                        rows: $.map(json, function (o, i) {\r\n    " +
            "                        var percent = i === json.length - 1 ? lastPercent : defaultPerc" +
            "ent;\r\n                            return {\r\n                                Id: o.Unique" +
            "Id,\r\n                                EntryName: o.Name,\r\n                             " +
            "   Percent: ticketsCountRatio ? 0 : percent,\r\n                                Material" +
            "CourseType: model.MaterialCourseType(),\r\n                                QuestionsCoun" +
            "t: o.QuestionsCount\r\n                            }\r\n                        })\r\n      " +
            "              });\r\n                });\r\n            });\r\n        }\r\n\r\n        functi" +
            "on onMaterialSelected(materials) {\r\n            var distributionType = $(\'#topic-distribu" +
            "tion-type\').val();\r\n            var ticketsCountRatio = distributionType === \'TicketsC" +
            "ountRatio\';\r\n\r\n            var model = ko.dataFor($(\'#edit-dialog div.edit-action-conten" +
            "t-wrapper\')[0]);\r\n            if (model.MaterialCourseType() === \"Course\") {\r\n           " +
            "     model.MaterialId(materials[0].guid);\r\n                model.SourceName(materials[0]." +
            "fullName);\r\n                showInfoRow(\"Course\", materials[0].fullName);\r\n             " +
            "   $.post(\'");
            
            #line 331 "Index.aspx"
            @__w.Write(base.Url.Action("GetMaterialThemes"));
            
            #line default
            #line hidden
            // In Course mode only materials[0] is used. Its guid becomes MaterialId, while its id
            // is what GetMaterialThemes receives; the theme rows then use the same
            // floor-and-remainder split.
            @__w.Write("\', { materialId: materials[0].id }, function (json) {\r\n\r\n                    var" +
            " defaultPercent = Math.floor(100 / json.length),\r\n                        lastPercen" +
            "t = 100 - (defaultPercent * (json.length - 1));\r\n\r\n                    $(\'#materials-d" +
            "istribution\').data(\'viewModel\').setRows({\r\n                        rowsCount: json.leng" +
            "th,\r\n                        rows: $.map(json, function (o, i) {\r\n                     " +
            "       var percent = i === json.length - 1 ? lastPercent : defaultPercent;\r\n           " +
            "                 return {\r\n                                Id: o.Id,\r\n                  " +
            "              EntryName: o.EntryName,\r\n                                Percent: ticket" +
            "sCountRatio ? 0 : percent,\r\n                                MaterialCourseType: model." +
            "MaterialCourseType(),\r\n                                QuestionsCount: o.QuestionsCount" +
            "\r\n                            };\r\n                        })\r\n                    });\r\n" +
            "\r\n                    showPercentageError(true);\r\n                });\r\n            }\r\n" +
            "\r\n            if (model.MaterialCourseType() === \"Courses\") {\r\n                mater" +
            "ials = removeCoursesDuplicates(materials, \"guid\");\r\n                \r\n                if" +
            " (materials.length > 0) {\r\n                    $(\'#courses-count\').text(\'(");
            
            #line 367 "Index.aspx"
            // In Courses mode, duplicates by guid are removed first, so the count label and the
            // split use unique courses; with 4 unique courses each row gets 25. An empty selection
            // hides the count and sends no rows to setRows. EntryName joins code and name and
            // trims the result, so a missing code leaves just the name.
            @__w.Write(Calvanex.I18N.Calvanex.Courses.SelectedCount);
            
            #line default
            #line hidden
            @__w.Write(" \' + materials.length+\')\');\r\n                    $(\'#courses-count\').show();\r" +
            "\n                }\r\n                else\r\n                    $(\'#courses-count\')." +
            "hide();\r\n\r\n                var defaultPercent = Math.floor(100 / materials.length),\r\n  " +
            "                  lastIndex = materials.length - 1,\r\n                    lastPercent =" +
            " 100 - (defaultPercent * (lastIndex));\r\n\r\n                $(\'#materials-distribution\')." +
            "data(\'viewModel\').setRows({\r\n                    rowsCount: materials.length,\r\n      " +
            "              rows: $.map(materials, function (m, index) {\r\n                        var" +
            " percent = index === lastIndex ? lastPercent : defaultPercent;\r\n                       " +
            " return {\r\n                            Id: m.guid,\r\n                            EntryNa" +
            "me: ((m.code() || \'\') + \' \' + m.name()).trim(),\r\n                            Percent: t" +
            "icketsCountRatio ? 0 : percent,\r\n                            MaterialCourseType: model.M" +
            "aterialCourseType(),\r\n                            QuestionsCount: m.questionsCount || 0\r\n" +
            "                        };\r\n                    })\r\n                });\r\n\r\n                $(" +
            "\'#edit-dialog span.dialog-error-message\').hide();\r\n                showPercentageError(" +
            "true);\r\n            }\r\n        }\r\n\r\n        function onProfileSelected(profile) {\r\n   " +
            "         var model = ko.dataFor($(\'#edit-dialog div.edit-action-content-wrapper\')[0]);\r\n  " +
            "          model.ProfileId(profile.Id);\r\n            model.SourceName(profile.Name);\r\n    " +
            "        showInfoRow(\"Profile\", profile.Name);\r\n            var distributionType = $(\'#" +
            "topic-distribution-type\').val();\r\n            var ticketsCountRatio = distributionType =" +
            "== \'TicketsCountRatio\';\r\n\r\n            $.post(\'");
            
            #line 397 "Index.aspx"
            @__w.Write(base.Url.Action("GetProfileCourses"));
            
            #line default
            #line hidden
            // onProfileSelected stores the profile on the model, then posts for its courses.
            // Duplicates are removed by Id before the split. The profiles dialog closes only
            // inside the success callback, so it stays open if the request fails. onTagSelected,
            // by contrast, loads no rows and closes its dialog at once.
            @__w.Write("\', { branchId: model.Id(), profileId: profile.Id }, function (json) {\r\n          " +
            "      json = removeCoursesDuplicates(json, \"Id\");\r\n                var defaultPercent " +
            "= Math.floor(100 / json.length),\r\n                    lastPercent = 100 - (defaultPer" +
            "cent * (json.length - 1));\r\n\r\n                $(\'#materials-distribution\').data(\'viewModel" +
            "\').setRows({\r\n                    rowsCount: json.length,\r\n\r\n                    rows: $" +
            ".map(json, function (o, i) {\r\n                        var percent = i === json.length -" +
            " 1 ? lastPercent : defaultPercent;\r\n                        return {\r\n                     " +
            "       Id: o.UniqueId,\r\n                            EntryName: o.Name,\r\n                " +
            "            Percent: ticketsCountRatio ? 0 : percent,\r\n                            Mate" +
            "rialCourseType: model.MaterialCourseType(),\r\n                            QuestionsCount: " +
            "o.QuestionsCount || 0\r\n                        }\r\n                    })\r\n              " +
            "  });\r\n\r\n                $(\'#profiles-dialog\').olimpdialog(\"close\");\r\n                sh" +
            "owPercentageError(true);\r\n            });\r\n        }\r\n\r\n        function onTagSelected(t" +
            "ag) {\r\n            var model = ko.dataFor($(\'#edit-dialog div.edit-action-content-wrapper\'" +
            ")[0]);\r\n            model.TagId(tag.Id);\r\n            model.SourceName(tag.Name);\r\n        " +
            "    showInfoRow(\"Tag\", tag.Name);\r\n            $(\'#profile-tag-dialog\').olimpdialog(\"clos" +
            "e\");\r\n        }\r\n\r\n        function onSubmit(e) {\r\n            var isValid = checkPerce" +
            "ntage();\r\n            showPercentageError(isValid);\r\n\r\n            if (!$(\'#generator-tes" +
            "ts-form\').valid() || !isValid)\r\n                return false;\r\n\r\n            var $dialog " +
            "= $(\'#edit-dialog\');\r\n            var materialCourseType = ko.dataFor($(\'#edit-dialog d" +
            "iv.edit-action-content-wrapper\')[0]).MaterialCourseType();\r\n            var topicDistribut" +
            "ionType = $(\'#topic-distribution-type\').val();\r\n            var materialsDistribution = " +
            "$(\"#materials-distribution\").data(\"viewModel\").rows();\r\n\r\n            var formData = new " +
            "FormData();\r\n            formData.append(\'Id\', $(\'#Id\').val());\r\n            formData." +
            "append(\'Name\', $(\'#Name\').val());\r\n            formData.append(\'CategoryName\', $(\'#catego" +
            "ry-name\').val());\r\n            formData.append(\'AllowedMistakesCount\', $(\'#AllowedMista" +
            "kesCount\').val());\r\n            formData.append(\'QuestionsInTicket\', $(\'#QuestionsInTic" +
            "ket\').val());\r\n            formData.append(\'TicketsAmount\', $(\'#TicketsAmount\').val("
            + ");\r\n            formData.append(\'TopicDistributionType\', topicDistributionType);\r\n   " +
            "         formData.append(\'MaterialCourseType\', materialCourseType);\r\n            for" +
            "mData.append(\'MaterialId\', $(\'#MaterialId\').val());\r\n            formData.append(\'Profi" +
            "leId\', $(\'#ProfileId\').val());\r\n            formData.append(\'TagId\', $(\'#TagId\').val())" +
            ";\r\n\r\n            if (materialCourseType === \"Course\") {\r\n                materialsDist" +
            "ribution.forEach(function (e, i) {\r\n                    formData.append(\'TopicsDistribut" +
            "ion[\' + i + \'].Key\', e.EntryName());\r\n                    formData.append(\'TopicsDistrib" +
            "ution[\' + i + \'].Value\', e.Percent());\r\n                });\r\n            } else {\r\n  " +
            "              materialsDistribution.forEach(function (e, i) {\r\n                    form" +
            "Data.append(\'MaterialsDistribution[\' + i + \'].Key\', e.Id());\r\n                    form" +
            "Data.append(\'MaterialsDistribution[\' + i + \'].Value\', e.Percent());\r\n                });" +
            "\r\n            }\r\n\r\n            $.ajax({\r\n                url: \'");
            
            #line 465 "Index.aspx"
            // onSubmit runs checkPercentage and jQuery form validation and returns false if either
            // fails. It then builds a multipart FormData. For the Course type it posts
            // TopicsDistribution[i].Key and Value with the theme name as the key; for every other
            // type it posts MaterialsDistribution[i].Key and Value with the row Id.
            @__w.Write(base.Url.Action("Save"));
            
            #line default
            #line hidden
            // contentType and processData are false so jQuery sends the FormData unchanged. On
            // success the dialog closes and #tests-table reloads. Otherwise each entry in
            // response.errors is routed by key: CategoryName goes to the combobox tooltip and
            // Global to the page error. Any other key is read directly from settings, so it must
            // be InvalidPercentage or InvalidQuestionsCount; both write into
            // #percentage-validation.
            @__w.Write("\',\r\n                data: formData,\r\n                contentType: false,\r\n   " +
            "             processData: false,\r\n                method: \'POST\',\r\n                type" +
            ": \'POST\',\r\n                traditional: true,\r\n                success: function (respon" +
            "se) {\r\n                    if (response.successes) {\r\n                        $dialog.o" +
            "limpdialog(\'close\');\r\n                        $(\'#tests-table\').data(\'viewModel\').re" +
            "load();\r\n                    } else {\r\n                        var settings = {\r\n       " +
            "                     \'CategoryName\': {\r\n                                inputElement:" +
            " $(\'#category-name\'),\r\n                                positionElement: $(\'#category-" +
            "name\').parent().parent().parent(),\r\n                                event: \'autocomplete" +
            "select\'\r\n                            },\r\n                            \'InvalidPercentage\'" +
            ": {\r\n                                inputElement: $(\'#percentage-validation\')\r\n             " +
            "               },\r\n                            \'InvalidQuestionsCount\': {\r\n             " +
            "                   inputElement: $(\'#percentage-validation\')\r\n                            }" +
            "\r\n                        };\r\n\r\n                        $.each(response.errors, function " +
            "(k, v) {\r\n                            if (k === \'CategoryName\') {\r\n                      " +
            "          showErrorInSelectWindow(settings[k].inputElement, settings[k].positionElement" +
            ", settings[k].event, v, \'#edit-dialog\');\r\n                            } else if (k === \'" +
            "Global\') {\r\n                                $.Calvanex.showError(v);\r\n                   " +
            "         }\r\n                            else {\r\n                                settings[k" +
            "].inputElement.text(v);\r\n                                showPercentageError(false);\r\n   " +
            "                         }\r\n                        });\r\n                    }\r\n        " +
            "        }\r\n            });\r\n        }\r\n\r\n        function showErrorInSelectWindow(inp" +
            "utElement, positionElement, event, message, container) {\r\n            $.Calvanex.InputValidatio" +
            "nError(\r\n                {\r\n                    inputElement: inputElement,\r\n              " +
            "      positionElement: positionElement,\r\n                    event: event,\r\n            " +
            "        message: message,\r\n                    classForInputElement: \'input-border-vali" +
            "dation-error\',\r\n                    container: container,\r\n                    before: " +
            "true\r\n                }\r\n            );\r\n        }\r\n\r\n        function clearValidError(" +
            "el) {\r\n            setMessage(el, \'\', true);\r\n            el.removeClass(\'input-border-vali" +
            "dation-error\');\r\n        }\r\n\r\n        function isDigitsOnly(input) {\r\n            return" +
            " !!input && /^[0-9]+$/.test(input);\r\n        }\r\n\r\n        $(function () {\r\n           " +
            " var data = $.map($(\'#course-types\').children(), function (o) {\r\n                var opti" +
            "on = $(o);\r\n                return {\r\n                    label: option.text(),\r\n          " +
            "          optionValue: option.val()\r\n                }\r\n            });\r\n\r\n            $(\'" +
            "#course-types-input\').multiselect({\r\n                createOnEnter: false,\r\n             " +
            "   separator: \"#\",\r\n                data: data\r\n            });\r\n\r\n            showPerc" +
            "entageError(true);\r\n\r\n            function showButtonForType(type) {\r\n                $(\'" +
            ".select-type\').hide();\r\n                $(\'#select-\' + type.toLowerCase()).show();\r\n    " +
            "        }\r\n\r\n            $(\"#edit-dialog\").on(\"afterApply\", function () {\r\n              " +
            "  var model = ko.dataFor($(\'#edit-dialog div.edit-action-content-wrapper\')[0]);\r\n        " +
            "        var treeModel = $(\'#courses-tree\').data(\'viewModel\');\r\n                var typeCh" +
            "anged = false;\r\n\r\n                if (model.ErrorMessage() !== \'\') { \r\n                  " +
            "  $(\'#edit-dialog span.dialog-error-message\').show();\r\n                    $(\"#name-row" +
            "-span\").hide();\r\n                }\r\n                    $(\"#select-courses\").on(\'click\', " +
            "function () {\r\n                        $.post(\'");
            
            #line 555 "Index.aspx"
            // In the afterApply handler, a non-empty ErrorMessage shows the dialog error and hides
            // the name span. The radio change handler below sets typeChanged. While it is set,
            // opening the tree skips preselecting from the old rows or MaterialId, and it is
            // cleared once the tree opens.
            @__w.Write(base.Url.Action("GetCourse"));
            
            #line default
            #line hidden
            // The multi-course button preselects every current distribution row Id, while the
            // single-course button below preselects only MaterialId. Both set
            // treeModel.multiselect before updateTree, so the tree is rebuilt in the matching
            // mode.
            @__w.Write("\', function (json) {\r\n                            var rows = $(\"#materials-d" +
            "istribution\").data(\"viewModel\").rows();\r\n\r\n                            treeModel.mult" +
            "iselect = true;\r\n                            if (!typeChanged)\r\n                                treeModel.selected($.map(rows, functio" +
            "n (m) { return m.Id() }));      \r\n                            treeModel.updateTree(json);" +
            "\r\n\r\n                            $(\'#tree-dialog\').olimpdialog(\"open\");\r\n                 " +
            "           typeChanged = false;\r\n                        }, \"json\");\r\n                " +
            "    });\r\n\r\n                    $(\"#select-course\").on(\'click\', function () {\r\n             " +
            "           $.post(\'");
            
            #line 573 "Index.aspx"
            @__w.Write(base.Url.Action("GetCourse"));
            
            #line default
            #line hidden
            @__w.Write("\', function (json) {\r\n                            treeModel.multiselect = fal" +
            "se;\r\n                            if (!typeChanged)\r\n                                treeModel.selected([model.MaterialId()]);\r\n       " +
            "                     treeModel.updateTree(json);\r\n\r\n                            $(\'#tree-d" +
            "ialog\').olimpdialog(\"open\");\r\n                            typeChanged = false;\r\n        " +
            "                }, \"json\");\r\n                    });\r\n\r\n                    $(\"#select-" +
            "profile\").on(\'click\', function () {\r\n                        $(\'#profiles-dialog\').calvanex" +
            "dialog(\'open\');\r\n                    });\r\n\r\n                    $(\"#select-tag\").on(\'cli" +
            "ck\', function () {\r\n                        $(\'#profile-tag-dialog\').olimpdialog(\'open\');" +
            "\r\n                    });\r\n\r\n                    $(\"#category-name\").combobox({\r\n       " +
            "                 source: function (request, response) {\r\n                            $." +
            "post(\'");
            
            #line 603 "Index.aspx"
            // The category combobox posts the typed term to LookupCategories and passes the
            // widget's response callback straight through as the success handler.
            @__w.Write(base.Url.Action("LookupCategories"));
            
            #line default
            #line hidden
            // Changing the course type resets TagId to 0 for any type except Tag. It also swaps
            // the visible select button, clears the distribution rows, relabels the columns,
            // empties the tree selection and sets typeChanged. The last lines apply the current
            // type once when the dialog is filled, passing the stored SourceName and whether
            // ErrorMessage is non-empty.
            @__w.Write("\', { filter: request.term }, response);\r\n                        }\r\n           " +
            "         });\r\n\r\n                    var sel = $(\'#topic-distribution-type\')[0];\r\n\r\n   " +
            "                 $(\'#MaterialCourseType input[type=radio][name=\"MaterialCourseType\"]" +
            "\').on(\'change\', function () {\r\n                        var val = $(this).val();\r\n     " +
            "                   if (val != \"Tag\") {\r\n                            var model = ko.data" +
            "For($(\'#edit-dialog div.edit-action-content-wrapper\')[0]);\r\n                            m" +
            "odel.TagId(0);\r\n                        }\r\n\r\n                        showButtonForType(va" +
            "l);\r\n                        showInfoRow(val, \'\');\r\n                        $(\'#material" +
            "s-distribution\').data(\'viewModel\').setRows({\r\n                            rowsCount: 0" +
            ",\r\n                            rows: []\r\n                        });\r\n                        s" +
            "etColumnsName(sel);\r\n                        treeModel.selected([]);\r\n                   " +
            "     typeChanged = true;\r\n                    });\r\n\r\n                    var type = $(\'#" +
            "MaterialCourseType input[type=radio][name=\"MaterialCourseType\"]:checked\').val();\r\n      " +
            "              showButtonForType(type);\r\n                    setColumnsName(sel);\r\n      " +
            "              showInfoRow(type, model.SourceName(), model.ErrorMessage() !== \'\');\r\n       " +
            "         });\r\n\r\n            //modal dialog\r\n            $(\'#profiles-dialog\').olimpdia" +
            "log({\r\n                autoOpen: false,\r\n                width: 610,\r\n                he" +
            "ight: 650,\r\n                minHeight: 650,\r\n                title: \'");
            
            #line 629 "Index.aspx"
            // The profile picker is modal, not resizable, 610 by 650 pixels, and opens only on
            // demand.
            @__w.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);
            
            #line default
            #line hidden
            @__w.Write("\',\r\n                resizable: false,\r\n                modal: true,\r\n           " +
            "     buttons: {\r\n                    \'");
            
            #line 632 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            
            #line default
            #line hidden
            // Choose acts only when the table has at least one selected object, and it passes the
            // first one. With nothing selected, the click does nothing and the dialog stays open.
            @__w.Write("\': function () {\r\n                        var table = $(\'#profiles-table\').d" +
            "ata(\'viewModel\');\r\n                        if (table.selectedObj() != undefined && tab" +
            "le.selectedObj().length > 0) {\r\n                            var selectedObj = table.sel" +
            "ectedObj()[0];\r\n                            onProfileSelected({ Id: selectedObj.Id(), " +
            "Name: selectedObj.Name()});\r\n                        }\r\n                    },\r\n        " +
            "            \'");
            
            #line 637 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            
            #line default
            #line hidden
            // onOpen clears the name search and the tag filter and requests fresh data. It
            // re-marks the current profile as selected when ProfileId is above 0 and SourceName is
            // defined. After loading, the dialog is recentered in the window and its min-height is
            // reset to 0.
            @__w.Write("\': function () {\r\n                        $(this).olimpdialog(\'close\');\r\n   " +
            "                 }\r\n                },\r\n                onOpen: function (event) {\r\n   " +
            "                 var profileTableModel = ko.dataFor($(\'#profiles-table-form\')[0]);\r\n       " +
            "             var model = ko.dataFor($(\'#edit-dialog div.edit-action-content-wrapper\')[0])" +
            ";\r\n                    profileTableModel.searchData.ProfileName(\'\');\r\n                 " +
            "   $(\'#profiles-tags-list\').data(\'ui-multiselect\').clear();\r\n\r\n                    var " +
            "table = $(\'#profiles-table\').data(\'viewModel\');\r\n                    table.requestData(" +
            "{});\r\n                    var profileId = model.ProfileId();\r\n                    var sou" +
            "rceName = model.SourceName();\r\n                    if (profileId != undefined && profile" +
            "Id > 0 && sourceName != undefined) {\r\n                        table.selectedIds.push(profi" +
            "leId);\r\n                        table.selectedObj.push({ Id: ko.observable(profileId), N" +
            "ame: ko.observable(sourceName) });\r\n                    }\r\n                    table.loa" +
            "d(function () {\r\n                        var dialog = event.uiDialog[0];\r\n                 " +
            "       $(dialog).position({ my: \"center\", at: \"center\", collision: \"fit\", of: window })" +
            ";\r\n                    });\r\n\r\n                    $(\'#profiles-dialog\').css(\'min-height" +
            "\', \'0\');\r\n                }\r\n            });\r\n\r\n            $(\'#profile-tag-dialog\').ol" +
            "impdialog({\r\n                autoOpen: false,\r\n                width: 610,\r\n                " +
            "height: 650,\r\n                minHeight: 650,\r\n                title: \'");
            
            #line 668 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.SelectTag);
            
            #line default
            #line hidden
            @__w.Write("\',\r\n                resizable: false,\r\n                modal: true,\r\n           " +
            "     buttons: {\r\n                    \'");
            
            #line 671 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            
            #line default
            #line hidden
            // The tag picker mirrors the profile picker but reads #profile-tag and calls
            // onTagSelected with the first selected object.
            @__w.Write("\': function () {\r\n                        var table = $(\'#profile-tag\').data(" +
            "\'viewModel\');\r\n                        if (table.selectedObj() != undefined && table.sel" +
            "ectedObj().length > 0) {\r\n                            var selectedObj = table.selectedObj" +
            "()[0];\r\n                            onTagSelected({ Id: selectedObj.Id(), Name: selectedO" +
            "bj.Name() });\r\n                        }\r\n                    },\r\n                    \'");
            
            #line 676 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            
            #line default
            #line hidden
            // The tag picker's onOpen clears TagName and restores the current tag as selected
            // under the same rule: TagId above 0 and SourceName defined.
            @__w.Write("\': function () {\r\n                        $(this).olimpdialog(\'close\');\r\n   " +
            "                 }\r\n                },\r\n                onOpen: function (event) {\r\n   " +
            "                 var profileTagTableModel = ko.dataFor($(\'#profiles-tag-table-form\')[0]" +
            ");\r\n                    profileTagTableModel.searchData.TagName(\'\');\r\n                  " +
            "  var model = ko.dataFor($(\'#edit-dialog div.edit-action-content-wrapper\')[0]);\r\n        " +
            "            var table = $(\'#profile-tag\').data(\'viewModel\');\r\n                    table." +
            "requestData({});\r\n                    var tagId = model.TagId();\r\n                    var" +
            " sourceName = model.SourceName();\r\n                    if (tagId != undefined && tagId >" +
            " 0 && sourceName != undefined) {\r\n                        table.selectedIds.push(tagId);\r\n" +
            "                        table.selectedObj.push({ Id: ko.observable(tagId), Name: ko.obse" +
            "rvable(sourceName) });\r\n                    }\r\n                    table.load(function () {" +
            "\r\n                        var dialog = event.uiDialog[0];\r\n                        $(dia" +
            "log).position({ my: \"center\", at: \"center\", collision: \"fit\", of: window });\r\n             " +
            "       });\r\n\r\n                    $(\'#profile-tag-dialog\').css(\'min-height\', \'0\');\r\n       " +
            "         }\r\n            });\r\n        });\r\n\r\n        function setColumnsName(sel) {\r\n   " +
            "         var type = $(\'#MaterialCourseType input[type=radio][name=\"MaterialCourseType\"]:c" +
            "hecked\').val();\r\n            var elem = $(\"#edit-dialog div.table\");\r\n\r\n            if " +
            "(elem.length > 0) {\r\n                var tableModel = ko.dataFor(elem[0])\r\n                " +
            "var distributionType = $(\'#topic-distribution-type\').val();\r\n\r\n                if (type" +
            " == \'Tag\') {\r\n                    tableModel.columns()[0].caption(\'");
            
            #line 706 "Index.aspx"
            // setColumnsName captions the first three columns of the distribution table by course
            // type and distribution type. Tag relabels only column 0. Courses also refreshes the
            // selected-count label from rowsCount. Column 1 reads as a percentage under
            // PercentageRatio and as a question count under TicketsCountRatio; Course mode names
            // themes, while Courses and Profile name courses.
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TagName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                }\r\n                else {\r\n                    if (type" +
            " == \'Courses\') {\r\n                        $(\'#courses-count\').text(\'(");
            
            #line 708 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.SelectedCount);
            
            #line default
            #line hidden
            @__w.Write(" \' + tableModel.rowsCount() + \')\');\r\n                        $(\'#courses-count\')" +
            ".show();\r\n                    }\r\n\r\n                    if (distributionType === \'Percenta" +
            "geRatio\') {\r\n                        if (type == \'Courses\') {\r\n                       " +
            "     tableModel.columns()[0].caption(\'");
            
            #line 711 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CourseName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[1].caption(\'");
            
            #line 712 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionsPercentageInTicket);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[2].caption(\'");
            
            #line 713 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInCourse);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                        } else if (type == \'Profile\') {\r\n                " +
            "            tableModel.columns()[0].caption(\'");
            
            #line 715 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CourseName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[1].caption(\'");
            
            #line 716 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionsPercentageInTicket);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[2].caption(\'");
            
            #line 717 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInCourse);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                        } else if (type == \'Course\') {\r\n                  " +
            "          tableModel.columns()[0].caption(\'");
            
            #line 719 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.ThemeName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[1].caption(\'");
            
            #line 720 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionsPercentageInTicket);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[2].caption(\'");
            
            #line 721 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInTheme);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                        }\r\n                    } else if (distributionTyp" +
            "e === \'TicketsCountRatio\') {\r\n                        if (type == \'Courses\') {\r\n      " +
            "                      tableModel.columns()[0].caption(\'");
            
            #line 725 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CourseName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[1].caption(\'");
            
            #line 726 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInTicket);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[2].caption(\'");
            
            #line 727 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInCourse);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                        } else if (type == \'Profile\') {\r\n                " +
            "            tableModel.columns()[0].caption(\'");
            
            #line 729 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.CourseName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[1].caption(\'");
            
            #line 730 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInTicket);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[2].caption(\'");
            
            #line 731 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInCourse);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                        } else if (type == \'Course\') {\r\n                  " +
            "          tableModel.columns()[0].caption(\'");
            
            #line 733 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.ThemeName);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[1].caption(\'");
            
            #line 734 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInTicket);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                            tableModel.columns()[2].caption(\'");
            
            #line 735 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.QuestionCountInTheme);
            
            #line default
            #line hidden
            // topicDistributionTypeChange relabels the columns and returns early when there are no
            // rows. Otherwise it re-splits the existing rows: with 4 rows each gets 25, and
            // switching to TicketsCountRatio sets every Percent to 0. onOpen, wired through the
            // EditAction below, sets the captions and clears the percentage error each time the
            // dialog opens.
            @__w.Write("\');\r\n                        }\r\n                    }\r\n                }\r\n\r\n     " +
            "           showPercentageError(true);\r\n            }\r\n        }\r\n\r\n        function topicDistribut" +
            "ionTypeChange(sel) {\r\n            setColumnsName(sel);\r\n            var data = $(\'#materi" +
            "als-distribution\').data(\'viewModel\')\r\n            var rowsCount = data.rowsCount();\r\n    " +
            "        if (rowsCount <= 0)\r\n                return;\r\n\r\n            var rows = data.rows();" +
            "\r\n            var selectedOption = sel.options[sel.selectedIndex];\r\n            var Ticke" +
            "tsCountRatio = selectedOption.value === \'TicketsCountRatio\';\r\n            data.setRows({" +
            "\r\n                rowsCount: rows.length,\r\n                rows: $.map(rows, function (" +
            "o, i) {\r\n                    var defaultPercent = Math.floor(100 / rowsCount);\r\n         " +
            "           var lastPercent = 100 - (defaultPercent * (rowsCount - 1));\r\n                 " +
            "   var percent = i == rows.length - 1 ? lastPercent : defaultPercent;\r\n\r\n              " +
            "      o.Percent = TicketsCountRatio ? 0 : percent;\r\n                    return o;\r\n   " +
            "             })\r\n            });\r\n            showPercentageError(true);\r\n        }\r\n\r\n" +
            "        function onOpen(ev) {\r\n            var sel = $(\'#topic-distribution-type\')[0]" +
            ";\r\n            setColumnsName(sel);\r\n            showPercentageError(true);\r\n        " +
            "};\r\n\r\n    </script>\r\n    \r\n    ");
            
            #line 777 "Index.aspx"
            // The tree partial is rendered for every user, outside the permission check above.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(base.Html)), "CoursesTree");
            
            #line default
            #line hidden
            // profiles-dialog starts hidden. The picker script reads #profiles-table and
            // #profiles-table-form from the markup this partial writes.
            @__w.Write("<div id=\"profiles-dialog\" class=\"hide-elements\">\r\n       ");
            
            #line 778 "Index.aspx"
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(base.Html)), "ProfilesTable");
            
            #line default
            #line hidden
            @__w.Write("</div>\r\n\r\n    <div id=\"profile-tag-dialog\" class=\"hide-elements\">\r\n       ");
            
            #line 781 "Index.aspx"
            // profile-tag-dialog starts hidden, and the tag picker script reads #profile-tag and
            // #profiles-tag-table-form inside it.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(base.Html)), "ProfilesTags");
            
            #line default
            #line hidden
            // Row templates. Each action checks GeneratedByTag; for tag-generated rows it writes
            // the empty 13 pixel span instead of a link, so those rows get no deactivate, generate
            // or share action. The script ids must match the TemplateAction names added below.
            @__w.Write(@"</div>
    
    <script id=""delete-tickets-action"" type=""text/html"">
        {{? !ko.utils.unwrapObservable(it.$data.GeneratedByTag) }}
            <a href=""#"" class=""icon icon-trash action -has-dot-binding"" title=""");
            
            #line 785 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.DeactivateTest);
            
            #line default
            #line hidden
            @__w.Write(@""" 
                data-dot-bind=""click:  $.Calvanex.CoursesManager.GeneratorTests.Index.deleteTickets""
                data-dot-context=""{{= it.$$contextId }}"">
            </a>
        {{??}}
            <span class=""action empty-action""></span>
        {{?}}
    </script>
    
    <script id=""generate-tickets-action"" type=""text/html"">
        {{? !ko.utils.unwrapObservable(it.$data.GeneratedByTag) }}
            <a href=""#"" class=""icon icon-generate-3 action -has-dot-binding"" title=""");
            
            #line 794 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.GenerateTickets);
            
            #line default
            #line hidden
            // The generate link binds its click to GeneratorTests.Index.generateTickets and passes
            // the row's context id.
            @__w.Write(@"""
                data-dot-bind=""click:  $.Calvanex.CoursesManager.GeneratorTests.Index.generateTickets""
                data-dot-context=""{{= it.$$contextId }}"">
            </a>
        {{??}}
            <span class=""action empty-action""></span>
        {{?}}
    </script>

    <script type=""text/html"" id=""share-action-local"">
        {{? !ko.utils.unwrapObservable(it.$data.GeneratedByTag) }}
            {{? ko.utils.unwrapObservable(it.$data.IsShared) }}	
	            <a class=""icon icon-globe-active action -has-dot-binding"" title=""");
            
            #line 804 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SharingEnableTitle);
            
            #line default
            #line hidden
            // For rows not generated by tag, IsShared picks the active or the inactive globe; both
            // variants bind their click to toggleShare.
            @__w.Write("\" href=\"#\"\r\n\t\t            data-dot-bind=\"click: toggleShare\"\r\n\t\t        " +
            "    data-dot-context=\"{{= it.$$contextId }}\">\r\n\t            </a>\r\n            {{??" +
            "}}\r\n\t            <a class=\"icon icon-globe-inactive action -has-dot-binding\" title" +
            "=\"");
            
            #line 809 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SharingDisableTitle);
            
            #line default
            #line hidden
            @__w.Write("\" href=\"#\"\r\n\t\t            data-dot-bind=\"click: toggleShare\"\r\n\t\t        " +
            "    data-dot-context=\"{{= it.$$contextId }}\">\r\n\t            </a>\r\n            {{?}}\r\n   " +
            "     {{??}}\r\n            <span class=\"action empty-action\"></span>\r\n        {{?}}\r\n    " +
            "</script>\r\n\r\n    <script id=\"delete-template-action\" type=\"text/html\">\r\n        <a href" +
            "=\"#\" class=\"icon icon-delete-active action -has-dot-binding\" title=\"");
            
            #line 819 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.Delete);
            
            #line default
            #line hidden
            // delete-template-action has no GeneratedByTag check, so it appears on every row
            // whenever the action is added.
            @__w.Write("\" \r\n            data-dot-bind=\"click:  $.Calvanex.CoursesManager.GeneratorTests.Ind" +
            "ex.deleteTemplate\"\r\n            data-dot-context=\"{{= it.$$contextId }}\">\r\n        </a>" +
            "\r\n    </script>\r\n\r\n    ");
            
            #line 824 "Index.aspx"
            // The share template partial is given the section name GeneratorTests.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(base.Html)), @"SwitchShareUserMaterialBranchActionTemplate", new Calvanex.Web.Controllers.Materials.ShareUserBranchViewModel("GeneratorTests"));
            
            #line default
            #line hidden
            @__w.Write("<h1>");
            
            #line 825 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.GeneratorTests);
            
            #line default
            #line hidden
            // The filter block starts hidden, and the script at the end turns it into a
            // collapsible block that starts collapsed. Its inputs bind to
            // filterViewModel.searchData.
            @__w.Write("</h1>\r\n\r\n    <div class=\"block\">\r\n    <div id=\"filter-block\" class=\"hide-element" +
            "s\">\r\n        <table class=\"form-table\">\r\n            <tr class=\"first\">\r\n               " +
            " <th>");
            
            #line 828 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.TestName);
            
            #line default
            #line hidden
            @__w.Write("</th>\r\n                <td>\r\n                    <input style=\"width:100%" +
            "\" type=\"text\" data-bind=\"value: searchData.Filter\" />\r\n                </td>\r\n      " +
            "      </tr>\r\n            <tr>\r\n                <th style=\"white-space: normal; width: 2" +
            "00px;\">");
            
            #line 833 "Index.aspx"
            @__w.Write(Calvanex.I18N.Domain.TestTemplate.CourseState);
            
            #line default
            #line hidden
            @__w.Write("</th>\r\n                <td>\r\n                    ");
            // Status dropdown built from the hand-made m => m.Status lambda. Its id is
            // course-status, and its value binds to searchData.Status, which the script below
            // starts at All.
            @__w.Write(Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel, Calvanex.Domain.Catalogue.Entities.Filters.TestStatus>(((System.Web.Mvc.HtmlHelper<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel>)(base.Html)), System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel, Calvanex.Domain.Catalogue.Entities.Filters.TestStatus>>(System.Linq.Expressions.Expression.Property(statusModelParameter, typeof(Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel).GetMethod("get_Status", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                        statusModelParameter}), new global::System.Collections.Generic.Dictionary<string, object> {
                        {
                            "id", "course-status"
                        }, 
                        {
                            "data-bind", "value: searchData.Status"
                        }}));

            
            #line default
            #line hidden
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th" +
            " style=\"white-space: normal; width: 200px;\">");
            
            #line 837 "Index.aspx"
            @__w.Write(Calvanex.I18N.Domain.TestTemplate.CourseType);
            
            #line default
            #line hidden
            @__w.Write("</th>\r\n                <td>\r\n                     ");
            // The CourseType dropdown is hidden and serves only as an option source: the script
            // maps its children into label and value pairs for the multiselect on
            // #course-types-input.
            @__w.Write(Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel, Calvanex.Domain.Catalogue.MaterialCourseType>(((System.Web.Mvc.HtmlHelper<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel>)(base.Html)), System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel, Calvanex.Domain.Catalogue.MaterialCourseType>>(System.Linq.Expressions.Expression.Property(courseTypeModelParameter, typeof(Calvanex.CoursesManager.ViewModels.GeneratorTestsIndexViewModel).GetMethod("get_CourseType", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                        courseTypeModelParameter}), new global::System.Collections.Generic.Dictionary<string, object> {
                        {
                            "id", "course-types"
                        }, 
                        {
                            "style", "display: none"
                        }}));

            
            #line default
            #line hidden
            // The visible course-type input. The multiselect is configured with # as its
            // separator, and the input's value becomes searchData.Types on apply.
            @__w.Write("\r\n                    <input id=\"course-types-input\" style=\"display: none\" typ" +
            "e=\"text\" />\r\n                </td>\r\n            </tr>\r\n            <tr class=\"last\">" +
            "\r\n                <td colspan=\"2\">\r\n                    <button type=\"button\" data" +
            "-bind=\"click: applyFilter\">");
            
            #line 843 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Group.Search);
            
            #line default
            #line hidden
            @__w.Write("</button>\r\n                    <button type=\"button\" data-bind=\"click: clearF" +
            "ilter\">");
            
            #line 844 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Group.Clean);
            
            #line default
            #line hidden
            @__w.Write("</button>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>" +
            "\r\n        ");

        // tableActions gets the mass-edit toolbar button only for users allowed to generate tests.
        var tableActions = new System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction> { };
        if (Model.AllowGenerateUserTests)
        {
            tableActions.Add(new Calvanex.UI.Helpers.CustomTableAction("massEdit", null, Calvanex.I18N.Calvanex.Courses.MassEditButton, null));
        }

        // Row actions are added in a fixed order: edit, generate, share, delete tickets, delete
        // template. Each is skipped when its flag fails, and the array reaches the table in that
        // order.
        var rowActions = new System.Collections.Generic.List<Calvanex.UI.Helpers.RowAction> { };
        if (Model.AllowGenerateUserTests)
        {
            // The edit action opens #edit-dialog at 80% width with FixedHeight 0.8 and loads the
            // row through GetTemplate. It calls the global onOpen and onSubmit functions from the
            // script above by name, so renaming either function breaks the dialog.
            rowActions.Add(new Calvanex.UI.Helpers.EditAction("edit-dialog",
                new Calvanex.UI.Helpers.DialogOptions
                {
                    Title = Calvanex.I18N.Calvanex.Courses.TicketGenerationSettings,
                    Width = "80%",
                    FixedHeight = 0.8,
                })
            {
              LoadModelUrl = Url.Action("GetTemplate"),
              OnOpen = "function(ev) { onOpen(ev); }",
              OnSubmit = "function(ev) { onSubmit(ev); }"
            });

            // The generate-tickets template follows edit and depends on the same generate
            // permission.
            rowActions.Add(new Calvanex.UI.Helpers.TemplateAction("generate-tickets-action"));
        }
        
        // Share is added unless ExcludeForOlimpoks is set, independent of the generate permission.
        if (!Model.ExcludeForOlimpoks)
        {
            rowActions.Add(new Calvanex.UI.Helpers.TemplateAction("share-action-local"));
        }

        if (Model.AllowGenerateUserTests)
        {
            // The deactivate link again needs the generate permission, so users without it see no
            // deactivate action.
            rowActions.Add(new Calvanex.UI.Helpers.TemplateAction("delete-tickets-action"));
        }

        // Template deletion follows its own flag, AllowRemoveUserTests, so a user may delete
        // templates without being able to edit them.
        if (Model.AllowRemoveUserTests)
        {
            rowActions.Add(new Calvanex.UI.Helpers.TemplateAction("delete-template-action"));
        }

        // tests-table is the id that onSubmit reloads and the filter script reads. Rows come from
        // GetTemplates sorted by Name; checkboxes and the add button follow
        // AllowGenerateUserTests. A new row starts with 1 allowed mistake, 10 tickets, 5 questions
        // per ticket and no distribution rows; the 10 matches ticketsAmountOldValue in the script.
        Calvanex.UI.Helpers.TableHelpers.Table(Html, new Calvanex.UI.Helpers.TableOptions
        {
            BodyTemplateEngine = Calvanex.UI.Helpers.TemplateEngines.JsRender,
            DefaultSortColumn = "Name",
            SelectUrl = Url.Action("GetTemplates"),
            Checkboxes = Model.AllowGenerateUserTests,
            Adding = new Calvanex.UI.Helpers.AddingOptions
            {
                Disabled = !Model.AllowGenerateUserTests,
                Text = Calvanex.I18N.Calvanex.Courses.CreateTest,
                New = new {
                    Id = 0,
                    Name = string.Empty,
                    CategoryName = string.Empty,
                    AllowedMistakesCount = 1,
                    TicketsAmount = 10,
                    QuestionsInTicket = 5,
                    Error = false,
                    MaterialsDistribution = new { rows = new object[0] },
                    MaterialCourseType = 0,
                    TopicDistributionType = "Courses",
                    MaterialId = "00000000-0000-0000-0000-000000000000",
                    SourceName = string.Empty,
                    ProfileId = 0,
                    TagId = 0,
                    ErrorMessage = string.Empty
                }
            },
            Columns = new Calvanex.UI.Helpers.ColumnOptions[]
            {
                new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.I18N.Domain.TestTemplate.Name),
                new Calvanex.UI.Helpers.ColumnOptions("CategoryName", Calvanex.I18N.Calvanex.Courses.Category),
                new Calvanex.UI.Helpers.ColumnOptions("CurrentVersionsCount", Calvanex.I18N.Domain.TestTemplate.CurrentVersions),
                new Calvanex.UI.Helpers.ColumnOptions("CurrentTicketsCount", Calvanex.I18N.Domain.TestTemplate.CurrentTickets),
                new Calvanex.UI.Helpers.ColumnOptions("TicketsAmount", Calvanex.I18N.Domain.TestTemplate.TicketsAmount),
                new Calvanex.UI.Helpers.ColumnOptions("TicketSize", Calvanex.I18N.Domain.TestTemplate.TicketSize),
                new Calvanex.UI.Helpers.ColumnOptions("MaxErrors", Calvanex.I18N.Domain.TestTemplate.MaxErrors),
               new Calvanex.UI.Helpers.ColumnOptions("MaterialCourseType", Calvanex.I18N.Domain.TestTemplate.CourseType),
               new Calvanex.UI.Helpers.ColumnOptions("MaterialCourseState", Calvanex.I18N.Domain.TestTemplate.CourseState)
            },
            Actions = rowActions.ToArray(),
            TableActions = tableActions.ToArray()
        }, new { id = "tests-table" });
        
            
            #line default
            #line hidden
            // The filter script runs at document ready, after the table markup above exists, so
            // tableModel is read once from #tests-table.
            @__w.Write("</div>\r\n    <script type=\"text/javascript\">\r\n        $(function () {\r\n          " +
            "  $(\'#filter-block button\').olimpbutton();\r\n            $(\"#filter-block\").collapsibl" +
            "eBlock({ headerText: \"");
            
            #line 931 "Index.aspx"
            @__w.Write(Calvanex.I18N.Calvanex.Courses.FilterParams);
            
            #line default
            #line hidden
            // __callback closes open warnings and, when the table reports zero rows, shows the
            // no-results warning.
            @__w.Write("\", initialyExpanded: false });\r\n\r\n            var tableModel = $(\'#tests-table" +
            "\').data(\'viewModel\');\r\n\r\n            var filterViewModel = {\r\n                searchDat" +
            "a: {\r\n                    Filter: ko.observable(\'\'),\r\n                    Status: ko.ob" +
            "servable(\'All\'),\r\n                    Types: ko.observable(\'\'),\r\n                    __ca" +
            "llback: function () {\r\n                        $.Calvanex.closeWarnings();\r\n              " +
            "          if (!tableModel.rowsCount()) {\r\n                            $.Calvanex.showWarning" +
            "(\'");
            
            #line 943 "Index.aspx"
            @__w.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            
            #line default
            #line hidden
            // applyFilter copies the multiselect value into Types before unwrapping searchData
            // into plain values. clearFilter resets Filter and Types to empty and Status to All,
            // clears the multiselect, then requests again. Bindings apply to #filter-block only.
            @__w.Write("\');\r\n                        }\r\n                    }\r\n                },\r\n\r\n   " +
            "             applyFilter: function () {\r\n                    this.searchData.Types($(" +
            "\"#course-types-input\").val());\r\n                    tableModel.requestData(ko.mapping" +
            ".toJS(this.searchData));\r\n                },\r\n\r\n                clearFilter: function (" +
            ") {\r\n                    this.searchData.Filter(\"\");\r\n                    this.searchD" +
            "ata.Status(\'All\');\r\n                    this.searchData.Types(\"\");\r\n                    " +
            "$(\'#course-types-input\').multiselect(\"clear\");\r\n                    tableModel.reques" +
            "tData(ko.mapping.toJS(this.searchData));\r\n                }\r\n            }\r\n\r\n            " +
            "ko.applyBindings(filterViewModel, $(\'#filter-block\')[0]);\r\n        });\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Attaches the content render method, as __BuildControl__control5 does for the script
        /// area.
        /// </summary>
        private void @__BuildControl__control6(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control6));
        }
        
        /// <summary>
        /// The order is required: base setup, the string resource pointer, the control tree (which
        /// sets MasterPageFile and registers the content), the file dependencies, and request
        /// validation last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.CoursesManager.Views.GeneratorTests.IndexPage.@__fileDependencies);
            // Turns on request validation, so later reads of form, query string or cookie values
            // that contain markup throw HttpRequestValidationException.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns one fixed constant for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1885545039;
        }
    }
}
