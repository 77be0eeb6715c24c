/*
 * Renders the subdivision screens: an edit form whose inputs carry knockout bindings, and a list
 * page with a filter, a sortable table, CSV export and a dialog holding the Edit action's output.
 * EditUserControl writes its form through a render delegate that FrameworkInitialize installs.
 * ListPage fills the master page's content region the same way, then its page script binds the
 * filter model, pushes the filter to the table, loads it, and decorates the dialog inputs on each
 * apply. Names such as the '#'-separated Terminals value and the ids "terminals", "subdivisions",
 * "edit-dialog" and "filter-block" tie the server markup to that script and must change together.
 */
#pragma warning disable 1591

using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;

namespace Calvanex.Subdivisions.Views.Subdivision
{
    
    /// <summary>
    /// Typed to SubdivisionEditViewModel and built with no child controls: every byte of its markup
    /// comes from __RenderTree.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel>
    {
        /// <summary>
        /// Static, so one flag serves every instance; the constructor sets it on first construction
        /// and nothing else in the class reads it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize; the shown code only reads it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// The virtual path lets the framework resolve relative paths against the view's own
        /// location.
        /// </summary>
        public EditUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Subdivision/Edit.ascx";
            if ((global::Calvanex.Subdivisions.Views.Subdivision.EditUserControl.@__initialized == false))
            {
                global::Calvanex.Subdivisions.Views.Subdivision.EditUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the static field, not per-instance state.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Subdivisions.Views.Subdivision.EditUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Subdivisions.Views.Subdivision.EditUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Goes through Context, so it is only usable while a request is in progress.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Double cast of the request profile; an InvalidCastException follows if the configured
        /// profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)((System.Web.Profile.DefaultProfile)(this.Context.Profile)));
            }
        }
        
        /// <summary>
        /// Writes the whole edit form in one pass; parameterContainer is not used.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
#line 3 "..\..\Views\Subdivision\Edit.ascx"
             // Called before BeginForm so the form is open when the ValidationMessageFor fields
             // register their client-side rules.
             Html.EnableClientValidation(); 
            
#line default
#line hidden
            
#line 1 "..\..\Views\Subdivision\Edit.ascx"
             // Posts to the Edit action of the Subdivision controller; disposing the form at the
             // end of the using block writes the closing form tag, so every field must be written
             // inside it.
             using (Html.BeginForm("Edit", "Subdivision")) {
                
#line default
#line hidden
                // Each helper call below gets its own parameter, all named "m"; the helpers take
                // the field name from the property accessed, not from this name.
                System.Linq.Expressions.ParameterExpression m = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m5 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m6 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m7 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m8 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m9 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m10 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m11 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression m12 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel), "m");
                
#line 5 "..\..\Views\Subdivision\Edit.ascx"
   // Builds m => m.Id from the getter found by reflection; GetMethod returns null for a missing
   // getter and Expression.Property then throws, so renaming a view-model property breaks this
   // view at render time, not at build time. The hidden input keeps Id in the knockout model; a
   // new row's template sets it to 0.
   __output.Write(Html.HiddenFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int?>>(System.Linq.Expressions.Expression.Property(m, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                                m}), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                            "data-bind", "value: Id"}}));

#line default
#line hidden
                // The form is laid out as a two-column table: label in th, input in td.
                __output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>");
#line 9 "..\..\Views\Subdivision\Edit.ascx"
          // LabelFor takes the caption from the Name property's metadata, falling back to the
          // property name.
          __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m1, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                              m1})));
                
#line default
#line hidden
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 12 "..\..\Views\Subdivision\Edit.ascx"
                                               // The message div sits above the textbox so both
                                               // server and client errors for Name appear there.
                                               __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m2, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                                                   m2})));
                
#line default
#line hidden
                __output.Write("</div>\n                ");
#line 13 "..\..\Views\Subdivision\Edit.ascx"
           // The posted field and the knockout binding both use the name Name, so the dialog can
           // fill and read the same input.
           __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m3, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                          m3}), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                            "data-bind", "value: Name"}}));
                
#line default
#line hidden
                // Second row, for the ordering value.
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 19 "..\..\Views\Subdivision\Edit.ascx"
          // This property is int, unlike the nullable Id, so the lambda type here is
          // Func<SubdivisionEditViewModel, int>.
          __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m5, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_OrderInSubdivisionsStructure", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                              m5})));
                
#line default
#line hidden
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 22 "..\..\Views\Subdivision\Edit.ascx"
                                               // Validation output for the ordering field, placed
                                               // like the one for Name.
                                               __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m6, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_OrderInSubdivisionsStructure", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                                                   m6})));
                
#line default
#line hidden
                __output.Write("</div>\n                ");
#line 23 "..\..\Views\Subdivision\Edit.ascx"
           // The list table sorts by this same property by default, so the number entered here
           // sets a row's position there.
           __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m7, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_OrderInSubdivisionsStructure", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                          m7}), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                            "data-bind", "value: OrderInSubdivisionsStructure"}}));
                
#line default
#line hidden
                // System users are shown read-only, so the header is plain localized text rather
                // than a LabelFor.
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 28 "..\..\Views\Subdivision\Edit.ascx"
          // Written unencoded, straight from the resource.
          __output.Write(Calvanex.Subdivisions.I18N.Subdivisions.SystemUsers);
                
#line default
#line hidden
                // Knockout containerless blocks pick the branch: with SystemUsersIsEmpty false the
                // list repeats SystemUsers, one li per entry; with it true only the fallback text
                // shows. No input here posts users back.
                __output.Write("</th>\n            <td>\n                <!-- ko ifnot: SystemUsersIsEmpty -->\n                    <ul data-bind=\"foreach: SystemUsers\">\n                        <li data-bind=\"text: $data\"></li>\n                    </ul>\n                <!-- /ko -->\n                <!-- ko if: SystemUsersIsEmpty -->\n                    <div>");
#line 35 "..\..\Views\Subdivision\Edit.ascx"
                    // Fallback text for the empty branch.
                    __output.Write(Calvanex.Subdivisions.I18N.Subdivisions.NoSystemUsers);
                
#line default
#line hidden
                // Next row, for terminals, has no validation div.
                __output.Write("</div>\n                <!-- /ko -->\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 39 "..\..\Views\Subdivision\Edit.ascx"
          // Label for the Terminals text property.
          __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m8, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_Terminals", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                              m8})));
                
#line default
#line hidden
                __output.Write("</th>\n            <td>\n                ");
#line 41 "..\..\Views\Subdivision\Edit.ascx"
           // The id is forced to "terminals" because the list page's script finds this input by
           // that id to attach a multiselect with '#' as separator; the value is one string such
           // as "T1#T2".
           __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m9, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_Terminals", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                          m9}), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                            "id", "terminals"}, 
                        {
                            "data-bind", "value: Terminals"}}));
                
#line default
#line hidden
                // The last row's header allows wrapping, for a label that may be long.
                __output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th class=\"white-space-normal\">");
#line 47 "..\..\Views\Subdivision\Edit.ascx"
                                      // PreshiftBriefingsPerDay is int, like the ordering field.
                                      __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m10, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_PreshiftBriefingsPerDay", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                                      m10})));
                
#line default
#line hidden
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 50 "..\..\Views\Subdivision\Edit.ascx"
                                               // Validation output for briefings per day.
                                               __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m11, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_PreshiftBriefingsPerDay", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                                                   m11})));
                
#line default
#line hidden
                __output.Write("</div>\n                ");
#line 51 "..\..\Views\Subdivision\Edit.ascx"
           // Bound to PreshiftBriefingsPerDay in the knockout model; a new row starts it at 0.
           __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m12, typeof(Calvanex.Subdivisions.ViewModels.SubdivisionEditViewModel).GetMethod("get_PreshiftBriefingsPerDay", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {}, null)), new System.Linq.Expressions.ParameterExpression[] {
                          m12}), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                            "data-bind", "value: PreshiftBriefingsPerDay"}}));
                
#line default
#line hidden
                // The table closes here, before the using block ends and the form tag closes.
                __output.Write("\n            </td>\n        </tr>\n    </table>\n");
                
#line 2 "..\..\Views\Subdivision\Edit.ascx"
}

#line default
#line hidden
            
        }
        
        /// <summary>
        /// Installs __RenderTree as the render delegate, so rendering calls it instead of walking
        /// child controls.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Subdivisions.Views.Subdivision.EditUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Base setup first, then the string resource pointer, then the render delegate, which must
        /// be in place before rendering.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Subdivisions.Views.Subdivision.EditUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
namespace Calvanex.Subdivisions.Views.Subdivision {
    
    
    /// <summary>
    /// A page needing session state whose content goes into a master page; all visible output comes
    /// from __Render__bctrl_2.
    /// </summary>
    public class ListPage : global::Calvanex.Core.Mvc.CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag guarding the one-time dependency setup in the constructor.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Dependencies built once in the constructor and added to every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        /// <summary>
        /// Only the first instance builds the dependency list; later ones reuse the static value.
        /// </summary>
        public ListPage() {
            this.AppRelativeVirtualPath = "~/Views/Subdivision/List.aspx";
            if ((global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__initialized == false)) {
                string[] dependencies;
                
#line 1 "..\..\Views\Shared\Register.master"
                // The master page path is written from the site root; the page path is
                // application-relative.
                dependencies = new string[2] {
                        "/Views/Shared/Register.master",
                        "~/Views/Subdivision/List.aspx"};
                
#line default
#line hidden
                // Stored before the flag is set, so the value exists by the time __initialized is
                // true.
                global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Static storage, as in the edit control, shared by every instance.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the request's HttpApplication through Context.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if the configured profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Sets the master page, applies culture, then registers the content template, in that
        /// order.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Subdivisions.Views.Subdivision.ListPage @__ctrl) {
            
#line 1 "..\..\Views\Subdivision\List.aspx"
            // Set during framework initialization, ahead of PreInit, the last point at which a
            // page's master can still be changed.
            this.MasterPageFile = "/Views/Shared/Register.master";
            
#line default
#line hidden
            
#line 2 "..\..\Views\Subdivision\List.aspx"
            // Applied before any content is built, so the culture settings are in place when the
            // localized strings are written.
            this.InitializeCulture();
            
#line default
#line hidden
            
#line 1 "..\..\Views\Subdivision\List.aspx"
            // The key must match a ContentPlaceHolder id in the master page; that region's content
            // is drawn by __Render__bctrl_2.
            this.AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_2)));
            
#line default
#line hidden
        }
        
        /// <summary>
        /// Writes the filter block, the header with the CSV link, the edit dialog, the cell
        /// templates, the table and the page script, in that order.
        /// </summary>
        private void @__Render__bctrl_2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // The filter bindings resolve against the view model the script later applies to
            // #filter-block; the filter table is visible only while expanded is true, which starts
            // false.
            @__output.Write("\n    \n    <div id=\"filter-block\">\n    \t<h1>Фильтр (<a href=\"#\" class=\"link-button\" data" +
                    "-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\t\n    \t<div class" +
                    "=\"block\">\t\n    \t\t<table class=\"form-table\" data-bind=\"visible: expanded\">\t\t\n" +
                    "    \t\t\t<tr>\n    \t\t\t\t<th>Название</th>\n    \t\t\t\t<td>\n    \t\t\t\t\t<input ty" +
                    "pe=\"text\" data-bind=\"value: filterData.Name\" /> \n    \t\t\t\t</td>\n    \t\t\t</tr>" +
                    "\n    \t\t\t<tr class=\"last\">\n    \t\t\t\t<td colspan=\"2\">\n    \t\t\t\t\t<button type=" +
                    "\"button\" data-bind=\"click: submitFilterData\">Показать</button>\n    \t\t\t\t\t<button " +
                    "type=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n    \t\t\t\t</td>\n" +
                    "    \t\t\t</tr>\n    \t\t</table>\t\t\n    \t</div>\n    </div>\t\n    \n    <div cla" +
                    "ss=\"header-block\">\n        <h1>");
            
#line 27 "..\..\Views\Subdivision\List.aspx"
  // Localized page heading.
  @__output.Write(Calvanex.Subdivisions.I18N.Subdivisions.SubdivisionsTitle);
            
#line default
#line hidden
            @__output.Write("</h1>\n        <a href=\"#\" id=\"download-subdivisions-csv\">");
            
#line 28 "..\..\Views\Subdivision\List.aspx"
                                                  // Caption for the CSV link, from the briefing UI
                                                  // resources.
                                                  @__output.Write(Calvanex.I18N.Briefing.UI.DownloadCSV);
            
#line default
#line hidden
            // Container for the edit form; the table's EditAction refers to it by id.
            @__output.Write("</a>\n    </div>\n\n    <div id=\"edit-dialog\">\n        ");
            
#line 31 "..\..\Views\Subdivision\List.aspx"
   // Runs the Edit child action and writes its output inside #edit-dialog.
   Html.RenderAction("Edit");
            
#line default
#line hidden
            // Cell templates referenced by TemplateId below; the terminals one replaces every '#'
            // with ', ', so "T1#T2#T3" shows as "T1, T2, T3". Each binding calls an inline
            // function at once to get its text.
            @__output.Write("</div>\n\n    <script type=\"text/html\" id=\"system-users-list-template\">\n        <span" +
                    " data-bind=\"text: function () { return $data.SystemUsersView(); }()\"></span>\n  " +
                    "  </script>\n\n    <script type=\"text/html\" id=\"terminals-list-template\">\n        <" +
                    "span data-bind=\"text: function() { return $data.Terminals().replace(/#/g, \', \'); }(" +
                    ")\"></span>\n    </script>\n\n    <div class=\"block\">\n        ");
            
#line 41 "..\..\Views\Subdivision\List.aspx"
   // Table with id "subdivisions" fed from GetSubdivisions and sorted by
   // OrderInSubdivisionsStructure by default. New gives the field values a row added through the
   // dialog starts with. The edit action opens #edit-dialog at 580px; the delete action calls
   // Delete after a confirmation and then runs OnDeleted, a JavaScript string built with the
   // localized success message inside single quotes. The script below calls tableModel.load()
   // itself.
   Html.Table(new TableOptions {
                    SelectUrl = Url.Action("GetSubdivisions"),
                    Adding = new AddingOptions { 
                        Text = Calvanex.Subdivisions.I18N.Subdivisions.Add, 
                        DialogTitle = Calvanex.Subdivisions.I18N.Subdivisions.DialogTitleCreateSubdivision,
                        New = new 
                        {
                            Id = 0, 
                            Name = string.Empty,
                            OrderInSubdivisionsStructure = 0,
                            PreshiftBriefingsPerDay = 0,
                            Default = true,
                            SystemUsers = new object[0],
                            SystemUsersView = new object[0]
                        }
                    },
                    ManualLoad = true,
                    DefaultSortColumn = "OrderInSubdivisionsStructure",
                    Columns = new []
                    {
                        new ColumnOptions("Name", Calvanex.Subdivisions.I18N.Subdivisions.Name, null, true), 
                        new ColumnOptions("OrderInSubdivisionsStructure", Calvanex.Subdivisions.I18N.Subdivisions.OrderInSubdivisionsStructure, null, true), 
                        new ColumnOptions("SystemUsers", Calvanex.Subdivisions.I18N.Subdivisions.SystemUsers, null, false){TemplateId = "system-users-list-template" },
                        new ColumnOptions("Terminals", Calvanex.Subdivisions.I18N.Subdivisions.Terminals, null, false){TemplateId = "terminals-list-template" },
                    },
                    Actions = new RowAction[]{
                        new EditAction("edit-dialog", new DialogOptions {
                            Title = Calvanex.Subdivisions.I18N.Subdivisions.Editing,
                            Width = "580px"
                        }, null),
                        new DeleteAction(
                            Url.Action("Delete"), 
                            Calvanex.Subdivisions.I18N.Subdivisions.ConfirmDelete, 
                            null, 
                            null) { OnDeleted = @"function() { $.Calvanex.showSuccess('" +
                    Calvanex.Subdivisions.I18N.Subdivisions.SuccessfullyDeletedMsg +
                    @"') }"}
                }}, new { Id = "subdivisions"});
            
#line default
#line hidden
            // The 'atleastone' rule passes when any input sharing the element's name is checked:
            // three boxes named X with one checked gives length 1, valid. addSortDataToRequest
            // reads the table's sorting() and adds SortColumn and SortAsc to the object it is
            // given, then returns that same object. downloadCsvRun stops a second click from
            // starting another request while one is running.
            @__output.Write("</div>\n\n    <script type=\"text/javascript\">\n        $.validator.unobtru" +
                    "sive.adapters.addBool(\'atleastone\');\n        $.validator.addMethod(\'atleastone" +
                    "\', function(value, element, params) {\n            var name = $(element).attr(\'" +
                    "name\');\n            return $(\'input[name=\' + name + \']:checked\').length > 0;" +
                    "\n        }, \'\');\n\n        function addSortDataToRequest(data) {\n            var" +
                    " vm = ko.dataFor($(\"#subdivisions\")[0]);\n            data.SortColumn = vm.sorti" +
                    "ng().name;\n            data.SortAsc = vm.sorting().asc;\n            return d" +
                    "ata;\n        };\n\n        $(function () {\n            var downloadCsvRun =" +
                    " false;\n\n            $(\"#download-subdivisions-csv\").off().on(\"click\", functio" +
                    "n () {\n                if (downloadCsvRun)\n                    return;\n\n   " +
                    "             downloadCsvRun = true;\n                $.Calvanex.showLoader();\n      " +
                    "          var $self = $(this);\n                $self.attr(\'disabled\', true);" +
                    "\n                var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n            " +
                    "    $.ajax({\n                    type: \'GET\',\n                    url: \'");
            
#line 84 "..\..\Views\Subdivision\List.aspx"
                     // Base URL of the CSV action, written into the script's string literal.
                     @__output.Write(Url.Action("DownloadSubdivisionsCSV"));
            
#line default
#line hidden
            // The query string holds the filter fields plus the sort fields. The complete handler
            // runs on success and on failure, so the loader, the disabled state and the guard flag
            // are always reset. Success passes the text to downloadCSV with a fixed file name.
            @__output.Write("?\'\n                        + convertToRequestFormData(addSortDataToReques" +
                    "t(ko.toJS(viewModel.filterData))),\n                    contentType: \"text/cs" +
                    "v; charset=utf-8\",\n                    success: function (data) {\n             " +
                    "           downloadCSV(data, \'briefing-subdivision.csv\');\n                    }" +
                    ",\n                    complete: function () {\n                        $.Calvanex.hid" +
                    "eLoader();\n                        $self.removeAttr(\"disabled\");\n              " +
                    "          downloadCsvRun = false;\n                    }\n                });\n  " +
                    "          });\n\n            $(\"#add-subdivision\").olimpbutton();\n\n            $" +
                    "(\'#edit-dialog\').bind(\'afterSubmit\', function(ev, data) {\n                $.Oli" +
                    "mp.showSuccess(data.isNew ? \'");
            
#line 98 "..\..\Views\Subdivision\List.aspx"
                           // Message used when the submitted row is new.
                           @__output.Write(Calvanex.Subdivisions.I18N.Subdivisions.SuccessfullyCreatedMsg);
            
#line default
#line hidden
            // Separates the two branches of the conditional.
            @__output.Write("\' : \'");
            
#line 98 "..\..\Views\Subdivision\List.aspx"
                                                                                                // Message used when an existing row was updated.
                                                                                                @__output.Write(Calvanex.Subdivisions.I18N.Subdivisions.SuccessfullyUpdatedMsg);
            
#line default
#line hidden
            // The filter's location hash holds the Name values joined by commas. On load the hash
            // is decoded, stripped of its '#', split on commas and parts[0] taken: "#abc" gives
            // "abc", but "#a,b" gives only "a", and an empty hash leaves the filter untouched. The
            // startup order is to read the hash, apply bindings, then submitFilterData, which
            // sends the filter to the table and rewrites the hash, then load(). tableModel is read
            // from the table's data under 'viewModel', so the table must have stored it there by
            // then. Each afterApply on the dialog turns its selects into comboboxes and #terminals
            // into a '#'-separated multiselect that does not create entries on Enter.
            @__output.Write("\');\n" +
                    "            });\n" +
                    "\n" +
                    "            var block = $(\'#filter-block\'),\n" +
                    "\t\t\t    tableModel = $(\'#subdivisions\').data(\'viewModel\'),\n" +
                    "\t\t\t    viewModel = {\n" +
                    "\t\t\t        filterData: {\n" +
                    "\t\t\t            Name: ko.observable()\n" +
                    "\t\t\t        },\n" +
                    "\t\t\t        serializeFilterData: function () {\n" +
                    "\t\t\t            return [this.filterData.Name()].join(\',\');\n" +
                    "\t\t\t        },\n" +
                    "\t\t\t        deserializeFilterData: function (hash) {\n" +
                    "\t\t\t            if (!hash) return;\n" +
                    "\n" +
                    "\t\t\t            var parts = hash.substring(1).split(\',\');\n" +
                    "\t\t\t            this.filterData.Name(parts[0]);\n" +
                    "\t\t\t        },\n" +
                    "\t\t\t        submitFilterData: function () {\n" +
                    "\t\t\t            tableModel.requestData(ko.toJS(this.filterData));\n" +
                    "\n" +
                    "\t\t\t            window.location.hash = this.serializeFilterData();\n" +
                    "\t\t\t        },\n" +
                    "\t\t\t        resetFilterData: function () {\n" +
                    "\t\t\t            this.filterData.Name(\'\');\n" +
                    "\t\t\t            this.submitFilterData();\n" +
                    "\t\t\t        },\n" +
                    "\t\t\t        expanded: ko.observable(false),\n" +
                    "\t\t\t        toggleCollapse: function () {\n" +
                    "\t\t\t            this.expanded(!this.expanded());\n" +
                    "\t\t\t            return false;\n" +
                    "\t\t\t        }\n" +
                    "\t\t\t    };\n" +
                    "\n" +
                    "            viewModel.toggleLinkText = ko.computed(function () {\n" +
                    "                return this.expanded() ? \'скрыть\' : \'показать\';\n" +
                    "            }, viewModel);\n" +
                    "            viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));\n" +
                    "\n" +
                    "            $(\'button\').olimpbutton();\n" +
                    "\n" +
                    "            ko.applyBindings(viewModel, block[0]);\n" +
                    "\n" +
                    "            viewModel.submitFilterData();\n" +
                    "            tableModel.load();\n" +
                    "\n" +
                    "            $(\'#edit-dialog\').bind(\'afterApply\', function() {\n" +
                    "                $(this).find(\'select\').combobox();\n" +
                    "                $(\'#terminals\').multiselect({\n" +
                    "                    createOnEnter: false,\n" +
                    "                    separator: \'#\',\n" +
                    "                    url: \'");
            
#line 178 "..\..\Views\Subdivision\List.aspx"
                     // Lookup URL the terminals multiselect queries.
                     @__output.Write(Url.Action("LookupTerminals"));
            
#line default
#line hidden
            // Closes the afterApply handler, the ready handler and the script.
            @__output.Write("\'\n                });\n            });\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Installs the content's render method on the template's container control.
        /// </summary>
        private void @__BuildControl__bctrl_2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_2));
        }
        
        /// <summary>
        /// Dependencies are added after the control tree is built, from the list computed once in
        /// the constructor.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Subdivisions.Views.Subdivision.ListPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value, the same for every instance.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1753216268;
        }
    }
}
#pragma warning restore 1591
