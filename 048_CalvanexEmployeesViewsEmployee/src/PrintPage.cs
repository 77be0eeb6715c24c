/*
 * Renders a printable employee list for one group inside the popup master layout.
 * FrameworkInitialize builds the control tree, which registers three content templates by
 * placeholder ID. The head template sets the page title, the CSS template adds a fixed style
 * block, and the body template writes the group heading, a numbered table of employees from the
 * view model, and a print button. Static fields are filled by the first constructor call and
 * shared by every later instance. Rendering writes straight to the HtmlTextWriter in markup order,
 * with no server controls in between.
 */
#pragma warning disable 1591

namespace Calvanex.Employees.Views.Employee {
    #line 1 "..\..\Employee\Print.aspx"
    using System;
    
    #line default
    #line hidden
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    #line 2 "..\..\Employee\Print.aspx"
    using Calvanex.Domain.LearningCenter.Entities;
    
    #line default
    #line hidden
    using Calvanex.Core.Mvc;
    
    
    #line 3 "..\..\Employee\Print.aspx"
    using Calvanex.Employees.ViewModels;
    
    #line default
    #line hidden
    
    
    #line 4 "..\..\Employee\Print.aspx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    using UI = Calvanex.UI;
    using Domain = Calvanex.Domain;
    using Core = Calvanex.Core;
    using CoreMvc = Calvanex.Core.Mvc;
    
    
    #line 1 "..\..\Employee\Print.aspx"
    /// <summary>
    /// Typed to EmployeePrintViewModel, so Model is that view model. IRequiresSessionState gives
    /// the handler read-write session access, and IHttpHandler lets the page serve the request
    /// itself.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "14.0.0.0")]
    public class PrintPage : CalvanexViewPage<EmployeePrintViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        #line hidden
        /// <summary>
        /// Set after the first constructor builds the dependency list, so later instances reuse the
        /// static result instead of building it again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; no code in this
        /// class assigns it.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped list of the master page and this page, computed once and added to each instance
        /// in FrameworkInitialize, so a change to either file is tracked as a dependency of the
        /// page.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Backing store for AutoHandlers; being static, one counter is shared by all instances of
        /// the page.
        /// </summary>
        private static global::System.Int32 @__autoHandlers;
        
        /// <summary>
        /// The virtual path is set on every instance, but the dependency list is only built on the
        /// first call.
        /// </summary>
        public PrintPage() {
            this.AppRelativeVirtualPath = "~/Views/Employee/Print.aspx";
            if ((@__initialized == false)) {
        string[] dependencies;
        // Exactly two entries: the master page, given as a root-relative path, and this page,
        // given as an app-relative "~" path.
        dependencies = new string [2];
        dependencies[0] = "/Views/Shared/Popup.master";
        dependencies[1] = "~/Views/Employee/Print.aspx";
        @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
        @__initialized = true;
            }

        }

        #line 36 "..\..\Employee\Print.aspx"
        /// <summary>
        /// Reads and writes the shared static counter rather than a per-instance value, so all
        /// instances see the same number.
        /// </summary>
        [global::System.ObsoleteAttribute(@"This property is used to track the number of handlers generated so that unique IDs can be generated. " +
            @"Please use the Controls collection instead.")]
        protected override global::System.Int32 AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Casts Context.ApplicationInstance to HttpApplication for direct access to the running
        /// application object.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// An explicit cast, so it throws InvalidCastException if Context.Profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 5 "..\..\Employee\Print.aspx"
        /// <summary>
        /// Order matters: the master page file is set first, then the culture is initialized, then
        /// the three content templates are registered. The literals between the templates keep the
        /// markup's whitespace.
        /// </summary>
        private void @__BuildControlTree(PrintPage @__ctrl) {

        
        #line 9 "..\..\Employee\Print.aspx"
        ((System.Web.UI.Page)(this)).MasterPageFile = "/Views/Shared/Popup.master";

        #line default
        #line hidden
        
        #line 1 "..\..\Employee\Print.aspx"
        // Runs before any template is registered, so culture settings applied here are in effect
        // when the localized labels are read during rendering.
        this.InitializeCulture();

        #line default
        #line hidden
        
        #line 5 "..\..\Employee\Print.aspx"
        // The head placeholder gets a template whose build method installs a render delegate
        // rather than adding child controls.
        this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_9)));

        #line default
        #line hidden
        
        #line 5 "..\..\Employee\Print.aspx"
        // The page itself is used as a parser accessor so plain literal text can be appended to
        // its own control collection.
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

        #line default
        #line hidden
        
        #line 7 "..\..\Employee\Print.aspx"
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n\n"));

        #line default
        #line hidden
        
        #line 11 "..\..\Employee\Print.aspx"
        // The CSS placeholder template adds one literal control holding the whole style block.
        this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_10)));

        #line default
        #line hidden
        
        #line 11 "..\..\Employee\Print.aspx"
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));

        #line default
        #line hidden
        
        #line 41 "..\..\Employee\Print.aspx"
        // The body placeholder template renders the heading, the employee table and the print
        // button.
        this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_11)));

        #line default
        #line hidden

        }
        
        #line 5 "..\..\Employee\Print.aspx"
            /// <summary>
            /// With a render delegate set, the container's output comes from __Render__bctrl_9
            /// instead of from its child controls.
            /// </summary>
            private void @__BuildControl__bctrl_9(System.Web.UI.Control @__ctrl) {
                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_9));
            }
            
            #line default
            #line hidden
            /// <summary>
            /// Besides whitespace, this only assigns the page title from the localized full-name
            /// label; it is done at render time, not at build time.
            /// </summary>
            private void @__Render__bctrl_9(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {

            
            #line 6 "..\..\Employee\Print.aspx"
            @__output.Write("\n    ");

            #line default
            #line hidden

            
            #line 49 "..\..\Employee\Print.aspx"
            ((System.Web.UI.Page)(this)).Page.Title = Calvanex.I18N.Domain.Employee.FullName;

            #line default
            #line hidden
            
            #line 5 "..\..\Employee\Print.aspx"
            }
            
            #line default
            #line hidden
        
        #line 11 "..\..\Employee\Print.aspx"
            /// <summary>
            /// Adds the static CSS as literal text, so nothing in this block depends on the model.
            /// </summary>
            private void @__BuildControl__bctrl_10(System.Web.UI.Control @__ctrl) {

            
            #line 48 "..\..\Employee\Print.aspx"
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden
            
            #line 13 "..\..\Employee\Print.aspx"
            // The @media print rule hides every button on paper, including the print button
            // written at the end of the body.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style type=\"text/css\">\n        * {\n            font-family:" +
                    " Arial;\n            font-weight: normal;\n        }\n\n        body {\n            p" +
                    "adding: 20px 10px;\n        }\n\n        table {\n            width: 100%;\n     " +
                    "       border-collapse: collapse;\n            border: solid 1px black;\n            " +
                    "border-bottom: 0;\n            border-right: 0;\n            margin: 10px 0;\n        }" +
                    "\n\n            table tr {\n                border-bottom: solid 1px black;\n      " +
                    "      }\n\n                table tr th,\n                table tr td {\n            " +
                    "        border-right: solid 1px black;\n                    padding: 3px;\n          " +
                    "      }\n\n        .separated-line {\n            margin: 20px 0;\n        }\n\n      " +
                    "  @media print {\n            button {\n                display: none;\n            }\n      " +
                    "  }\n    </style>\n"));

            #line default
            #line hidden
            
            #line 5 "..\..\Employee\Print.aspx"
            }
            
            #line default
            #line hidden
        
        #line 41 "..\..\Employee\Print.aspx"
            /// <summary>
            /// Same pattern as the head: the body content comes only from __Render__bctrl_11.
            /// </summary>
            private void @__BuildControl__bctrl_11(System.Web.UI.Control @__ctrl) {
                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_11));
            }
            
            #line default
            #line hidden
            /// <summary>
            /// Writes an h1 of "group label: group name", then a header row with a № column
            /// followed by localized column titles, then one row per employee, then the print
            /// button.
            /// </summary>
            private void @__Render__bctrl_11(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {

            
            #line 53 "..\..\Employee\Print.aspx"
            @__output.Write("\n\n    <h1>");

            #line default
            #line hidden

            
            #line 55 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.NameOfGroup);

            #line default
            #line hidden

            
            #line 55 "..\..\Employee\Print.aspx"
            @__output.Write(": ");

            #line default
            #line hidden

            
            #line 55 "..\..\Employee\Print.aspx"
            // The model's group name goes through Html.Encode, while the localized header labels
            // around it are written as they are.
            @__output.Write(Html.Encode(Model.GroupName));

            #line default
            #line hidden

            
            #line 55 "..\..\Employee\Print.aspx"
            // The first header column is a literal № sign that matches the running number written
            // in each row.
            @__output.Write("</h1>\n\n    <table>\n        <thead>\n            <tr>\n                <th>№</th>" +
                    "\n                <th>");

            #line default
            #line hidden

            
            #line 60 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.FullName);

            #line default
            #line hidden

            
            #line 60 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 61 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Login);

            #line default
            #line hidden

            
            #line 61 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 62 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Password);

            #line default
            #line hidden

            
            #line 62 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 63 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Email);

            #line default
            #line hidden

            
            #line 63 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 64 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Company);

            #line default
            #line hidden

            
            #line 64 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 65 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Placement);

            #line default
            #line hidden

            
            #line 65 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 66 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Number);

            #line default
            #line hidden

            
            #line 66 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 67 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.KnowledgeControlReason);

            #line default
            #line hidden

            
            #line 67 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n                <th>");

            #line default
            #line hidden

            
            #line 68 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Profile);

            #line default
            #line hidden

            
            #line 68 "..\..\Employee\Print.aspx"
            @__output.Write("</th>\n            </tr>\n        </thead>\n        ");

            #line default
            #line hidden

            
            #line 71 "..\..\Employee\Print.aspx"
             // Select with an index gives 1-based row numbers: the element at index 0 gets Number
             // 1, index 1 gets 2. An empty list leaves only the header row. A null Employees makes
             // Select throw ArgumentNullException.
             foreach (var p in Model.Employees.Select((e, i) => new { Employee = e, Number = i + 1 })) {

            #line default
            #line hidden

            
            #line 72 "..\..\Employee\Print.aspx"
            @__output.Write("<tr>\n            <td>");

            #line default
            #line hidden

            
            #line 73 "..\..\Employee\Print.aspx"
            // Written through the int overload, so only digits reach the output.
            @__output.Write(p.Number);

            #line default
            #line hidden

            
            #line 73 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 74 "..\..\Employee\Print.aspx"
            // Each text cell from here on goes through Html.Encode, in the same column order as
            // the header row.
            @__output.Write(Html.Encode(p.Employee.FullName));

            #line default
            #line hidden

            
            #line 74 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 75 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.Login));

            #line default
            #line hidden

            
            #line 75 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 76 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.Password));

            #line default
            #line hidden

            
            #line 76 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 77 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.Email));

            #line default
            #line hidden

            
            #line 77 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 78 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.CompanyName));

            #line default
            #line hidden

            
            #line 78 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 79 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.PlacementName));

            #line default
            #line hidden

            
            #line 79 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 80 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.Number));

            #line default
            #line hidden

            
            #line 80 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 81 "..\..\Employee\Print.aspx"
            // The enum cell goes through the EnumValueDisplayName helper instead of Html.Encode.
            @__output.Write(Html.EnumValueDisplayName(p.Employee.KnowledgeControlReason));

            #line default
            #line hidden

            
            #line 81 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n            <td>");

            #line default
            #line hidden

            
            #line 82 "..\..\Employee\Print.aspx"
            @__output.Write(Html.Encode(p.Employee.ProfilesList));

            #line default
            #line hidden

            
            #line 82 "..\..\Employee\Print.aspx"
            @__output.Write("</td>\n        </tr>\n        ");

            #line default
            #line hidden

            
            #line 84 "..\..\Employee\Print.aspx"
            }

            #line default
            #line hidden

            
            #line 84 "..\..\Employee\Print.aspx"
            // The button calls window.print(), which opens the browser's print dialog; the print
            // CSS then hides the button on paper.
            @__output.Write("</table>\n\n    <div class=\"separated-line\">\n        <button onclick=\"window.pri" +
                    "nt()\">");

            #line default
            #line hidden

            
            #line 88 "..\..\Employee\Print.aspx"
            @__output.Write(Calvanex.I18N.Domain.Employee.Print);

            #line default
            #line hidden

            
            #line 88 "..\..\Employee\Print.aspx"
            @__output.Write("</button>\n    </div>\n\n");

            #line default
            #line hidden

            
            #line 41 "..\..\Employee\Print.aspx"
            }
            
            #line default
            #line hidden

        
        #line 1 "..\..\Employee\Print.aspx"
        /// <summary>
        /// Steps run in a fixed order: base initialization, the string resource pointer, building
        /// the control tree, adding the file dependencies, and finally ValidateInput. ValidateInput
        /// turns on request validation, so later reads of the form, query string or cookies are
        /// checked.
        /// </summary>
        protected override void FrameworkInitialize() {

        
        #line 1 "..\..\Employee\Print.aspx"
        base.FrameworkInitialize();

        
        #line default
        #line hidden

        
        #line 1 "..\..\Employee\Print.aspx"
         base.SetStringResourcePointer(@__stringResource, 0); 

        #line default
        #line hidden

        
        #line 1 "..\..\Employee\Print.aspx"
        @__BuildControlTree(this);

        #line default
        #line hidden

        
        #line 1 "..\..\Employee\Print.aspx"
        this.AddWrappedFileDependencies(@__fileDependencies);

        #line default
        #line hidden

        
        #line 1 "..\..\Employee\Print.aspx"
         this.Request.ValidateInput(); 

        #line default
        #line hidden
        
        #line 90 "..\..\Employee\Print.aspx"
        }

        #line default
        #line hidden
        
        #line 1 "..\..\Employee\Print.aspx"
        /// <summary>
        /// Returns a fixed value for this page type; nothing in the class computes it.
        /// </summary>
        public override int GetTypeHashCode() {

        
        #line 1 "..\..\Employee\Print.aspx"
        return 296919157;

        #line default
        #line hidden

        
        #line 1 "..\..\Employee\Print.aspx"
        }

        #line default
        #line hidden


    }
}

#pragma warning restore 1591
