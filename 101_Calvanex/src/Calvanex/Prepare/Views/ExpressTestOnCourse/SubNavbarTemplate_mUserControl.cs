/*
 * Renders a sub-navigation bar for a course test result page as one HTML string: a back link to
 * the course selection, then a list of three items. The items are the themes link, the currently
 * selected express-test item, and a control-test item. When ASP.NET initializes the control,
 * FrameworkInitialize calls __BuildControlTree, which registers __RenderTree as the render
 * delegate. When the page renders the control, __RenderTree writes all the markup in a single
 * pass. The only data it reads comes from the TestOnCourseResultViewModel Model: MaterialId,
 * ProfileId and four fields that pick between an active and a disabled control-test item. The
 * static fields are shared by every instance of the class.
 */
using System;
using System.Resources;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.ComponentModel.DataAnnotations;
using Calvanex.Prepare.ViewModels;
using System.Web.Helpers;
using JALNOTIX.Core;
using Calvanex;
using Calvanex.UI.Mvc;
using Calvanex.UI;
using Calvanex.Prepare;

namespace Calvanex.Prepare.Views.ExpressTestOnCourse {
    /// <summary>
    /// A view user control typed on TestOnCourseResultViewModel, so Model inside __RenderTree is
    /// that view model. Every value the markup needs must be on it, or be reachable through Url and
    /// the I18N resource class.
    /// </summary>
    public class SubNavbarTemplate_mUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Prepare.ViewModels.TestOnCourseResultViewModel> {
        
        #line 1 ""
        /// <summary>
        /// Static, so it is shared across all instances. The first constructor call sets it to
        /// true, and it stays true for every later instance in the same application domain.
        /// </summary>
        private static bool __initialized = false;
        
        /// <summary>
        /// Holds the string resource handed to SetStringResourcePointer in FrameworkInitialize. It
        /// is only assigned once, to null, in the static constructor.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers. A value set through any one instance is the value
        /// every other instance then reads.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Each construction sets the control's app-relative virtual path. Only the first
        /// construction in the process flips __initialized.
        /// </summary>
        public SubNavbarTemplate_mUserControl() {
            
            #line default
            #line hidden
            // ASP.NET uses this path to identify the control's markup source and to resolve
            // app-relative URLs inside the control.
            this.AppRelativeVirtualPath = "~/Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx";
            // Later instances find the flag already true and skip the assignment. The test
            // therefore does real work only once per application domain.
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Marked Obsolete, so any code that reads or writes this property gets a compiler warning.
        /// The value still goes to the shared static field.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return Calvanex.Prepare.Views.ExpressTestOnCourse.SubNavbarTemplate_mUserControl.@__autoHandlers;
            }
            set {
                Calvanex.Prepare.Views.ExpressTestOnCourse.SubNavbarTemplate_mUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reads the application object through this control's current HttpContext. It is only
        /// meaningful while a request is being processed.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        #line 1 ""
        /// <summary>
        /// Casts the request's profile to DefaultProfile. If the configured profile object is of
        /// another type, this getter throws InvalidCastException instead of returning null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
#pragma warning disable 1998
        /// <summary>
        /// Builds the HTML by appending to the writer strictly in source order. Many strings open a
        /// tag or attribute that a later Write closes. For example, the quote opened by href=" is
        /// closed by a separate Write after the URL. Reordering, removing or wrapping any single
        /// Write in a condition can therefore leave unbalanced quotes or tags in the output.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            
            #line 1 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Opens the outer container, the previous-page block and its anchor. The anchor tag is
            // left open so the following writes can append the href and class attributes.
            __output.Write("<div class=\"sub-navbar-container-m\">\n    <div class=\"previous-page\"> \n        <a");
            
            #line default
            #line hidden
            
            #line 3 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write(" href=\"");
            
            #line default
            #line hidden
            
            #line 3 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Builds the back-link URL for action Index on controller StHome, passing MaterialId
            // as route value q. If no route segment is named q, MVC appends it as a query-string
            // parameter. If Model is null, this line throws before any href value is written.
            __output.Write(this.Url.Action("Index", "StHome", new { q = this.Model.MaterialId }));
            
            #line default
            #line hidden
            
            #line 3 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write("\"");
            
            #line default
            #line hidden
            
            #line 3 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write(" class=\"sub-navbar-link\">\n            <span class=\"previous-page-icon\"></span>\n            ");
            
            #line default
            #line hidden
            
            #line 5 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Labels come from the Calvanex.I18N resource class, so their text follows whatever
            // culture that class resolves. No label is hard-coded in the markup.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.ToTheCourseSelection);
            
            #line default
            #line hidden
            
            #line 5 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Closes the back link and its block, opens the ul, and starts the first li without
            // closing its tag. The class and onclick attributes follow in separate writes.
            __output.Write("\n        </a>\n    </div>\n    <ul class=\"sub-navbar-list\">\n        <li");
            
            #line default
            #line hidden
            
            #line 8 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write(" class=\"sub-navbar-item\"");
            
            #line default
            #line hidden
            
            #line 8 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Navigation for this item happens through the li's onclick, which assigns
            // window.location. The anchor inside only has href="#". The escaped single quote opens
            // a JavaScript string literal, and the URL written next lands inside it.
            __output.Write(" onclick=\"window.location= \'");
            
            #line default
            #line hidden
            
            #line 8 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // No controller is named here, so Url.Action reuses the controller from the current
            // request's route data. The link therefore points at ShowThemes on whichever
            // controller rendered this view, with mode=Content and the material id.
            __output.Write(this.Url.Action("ShowThemes", new { mode = "Content", materialId = this.Model.MaterialId }));
            
            #line default
            #line hidden
            
            #line 8 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write("\';\"");
            
            #line default
            #line hidden
            
            #line 8 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Closes the li start tag and writes the icon with group id course. The inline paths
            // are fixed markup that does not depend on the model. The write ends by opening the
            // anchor that holds the label.
            __output.Write(">\n            <svg width=\"21\" height=\"20\" viewBox=\"0 0 21 20\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\n                <g id=\"course\">\n                    <path id=\"Vector (Stroke)\" fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M4.25 3.08235C4.25 2.07338 5.00975 1.25 5.94073 1.25H11.3929V5.05882C11.3929 5.79573 11.9477 6.39706 12.6277 6.39706H16.75V16.9176C16.75 17.9266 15.9902 18.75 15.0593 18.75H5.94073C5.00975 18.75 4.25 17.9266 4.25 16.9176V3.08235ZM5.94073 2.27941C5.53433 2.27941 5.19985 2.64191 5.19985 3.08235V16.9176C5.19985 17.3581 5.53433 17.7206 5.94073 17.7206H15.0593C15.4657 17.7206 15.8002 17.3581 15.8002 16.9176V7.42647H12.6277C11.4231 7.42647 10.443 6.36426 10.443 5.05882V2.27941H5.94073ZM12.025 2.03199C12.025 1.60185 12.346 1.25402 12.7429 1.25402C13.1027 1.25402 13.4461 1.38814 13.7219 1.63547L13.7232 1.63663L16.2257 3.89736C16.2261 3.89771 16.2265 3.89807 16.2269 3.89843C16.5613 4.19757 16.75 4.64291 16.75 5.10938C16.75 5.49325 16.4651 5.80196 16.1109 5.80196H13.1237C12.5167 5.80196 12.025 5.26912 12.025 4.6113V2.03199ZM12.9749 2.33454V4.6113C12.9749 4.70059 13.0413 4.77255 13.1237 4.77255H15.6944C15.673 4.74299 15.6487 4.71596 15.6219 4.69198L15.6197 4.69004L13.1163 2.42852C13.1161 2.42835 13.1165 2.42868 13.1163 2.42852C13.0731 2.38986 13.0253 2.35803 12.9749 2.33454Z\" fill=\"#2D89DC\"/>\n                </g>\n            </svg>\n            <a");
            
            #line default
            #line hidden
            
            #line 14 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // The label anchor only points at "#". A click on the text still bubbles up to the
            // li's onclick handler, which does the real navigation.
            __output.Write(" class=\"sub-navbar-link\"\r\n                href=\"#\">\n                ");
            
            #line default
            #line hidden
            
            #line 16 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // The label is written as-is from the resource class without HTML encoding. Any markup
            // characters in the resource text reach the page unchanged.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.ShowThemes);
            
            #line default
            #line hidden
            
            #line 16 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Closes the themes item and opens the next li. Like the first item, its class
            // attribute is written separately.
            __output.Write("\n            </a>                                       \n        </li>\n        <li");
            
            #line default
            #line hidden
            
            #line 19 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // The extra sub-navbar-item-select class marks the current item. Unlike its
            // neighbours, this li gets no onclick, so clicking it leads nowhere beyond the "#"
            // anchor.
            __output.Write(" class=\"sub-navbar-item sub-navbar-item-select\"");
            
            #line default
            #line hidden
            
            #line 19 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Writes the icon with group id education, filled white, then opens the label anchor.
            // The white fill differs from the blue fills of the other enabled icons.
            __output.Write(">\n            <svg width=\"21\" height=\"20\" viewBox=\"0 0 21 20\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\n                <g id=\"education\">\n                    <path id=\"Vector\" d=\"M12.1599 2.94275C11.6548 2.65265 11.0824 2.5 10.4999 2.5C9.91739 2.5 9.34505 2.65265 8.8399 2.94275L0.778719 7.57168C0.694008 7.62036 0.623634 7.69053 0.574699 7.7751C0.525764 7.85966 0.5 7.95564 0.5 8.05335C0.5 8.15105 0.525764 8.24703 0.574699 8.3316C0.623634 8.41616 0.694008 8.48633 0.778719 8.53502L3.83319 10.2873V15.2762C3.83306 15.3492 3.84732 15.4215 3.87515 15.489C3.90299 15.5565 3.94386 15.6178 3.99541 15.6695L3.99763 15.6706L3.99986 15.674L4.00764 15.6806L4.03319 15.7051L4.12208 15.7873C4.19986 15.8562 4.31097 15.9506 4.45653 16.0629C4.8556 16.3693 5.27968 16.6418 5.72432 16.8773C7.19492 17.657 8.83541 18.0612 10.4999 18.054C12.1645 18.0608 13.805 17.6562 15.2755 16.8762C15.7198 16.6406 16.1435 16.3682 16.5422 16.0617C16.6888 15.9487 16.8304 15.8293 16.9666 15.704C17.0276 15.6503 17.0769 15.5846 17.1113 15.511C17.1457 15.4373 17.1646 15.3574 17.1666 15.2762V10.2895L19.3889 9.0128V14.164C19.3889 14.3113 19.4474 14.4526 19.5516 14.5568C19.6558 14.661 19.7971 14.7195 19.9444 14.7195C20.0918 14.7195 20.2331 14.661 20.3373 14.5568C20.4415 14.4526 20.5 14.3113 20.5 14.164V8.0539C20.5001 7.95415 20.4733 7.85622 20.4225 7.77039C20.3716 7.68456 20.2986 7.614 20.2111 7.56612L12.1588 2.94275H12.1599ZM8.8399 13.1628C9.34505 13.4529 9.91739 13.6056 10.4999 13.6056C11.0824 13.6056 11.6548 13.4529 12.1599 13.1628L16.0555 10.9261V15.0273C15.651 15.3594 15.2144 15.6505 14.7522 15.8962C13.7744 16.4184 12.3355 16.9418 10.4999 16.9418C9.01808 16.9494 7.55733 16.5906 6.24765 15.8973C5.7854 15.6513 5.34879 15.3599 4.94431 15.0273V10.925L8.8399 13.1628ZM9.39324 3.9072C9.73 3.7138 10.1116 3.61204 10.4999 3.61204C10.8883 3.61204 11.2698 3.7138 11.6066 3.9072L18.8289 8.05279L11.6066 12.1995C11.2698 12.3929 10.8883 12.4947 10.4999 12.4947C10.1116 12.4947 9.73 12.3929 9.39324 12.1995L2.17095 8.05279L9.39324 3.9072Z\" fill=\"white\"/>\n                </g>\n            </svg>\n            <a");
            
            #line default
            #line hidden
            
            #line 27 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write(" class=\"sub-navbar-link\"\r\n                href=\"#\">\n                ");
            
            #line default
            #line hidden
            
            #line 29 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Writes the label for the selected express-test item from the same I18N resource
            // class as the other labels.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.ExpressTestOnCourse);
            
            #line default
            #line hidden
            
            #line 29 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            __output.Write("\n            </a>\n        </li>\n        ");
            
            #line default
            #line hidden
            
            #line 32 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // The active control-test item is written only when all four checks pass: the
            // subscription is not expired, IsTraining is false, PreparationExamTestsAccess is
            // false, and TicketsCount is above zero. For example, with TicketsCount 0 the disabled
            // variant is chosen even if the other three pass. With TicketsCount 5 but
            // PreparationExamTestsAccess true, the disabled variant is also chosen.
            if (!this.Model.IsSubscriptionExpired && !this.Model.IsTraining && !this.Model.PreparationExamTestsAccess && this.Model.TicketsCount > 0) {
                
                #line default
                #line hidden
                // Starts the active item's li. Its attributes are split over separate writes like
                // the earlier items, so the tag stays open until the write that starts with ">".
                __output.Write("<li");
                
                #line 33 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                __output.Write(" class=\"sub-navbar-item\"");
                
                #line default
                #line hidden
                
                #line 33 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                __output.Write(" onclick=\"window.location= \'");
                
                #line default
                #line hidden
                
                #line 33 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // Here the controller is passed as a route value, Examing, so the link does not
                // depend on the current controller. Action Test gets both materialId and profileId
                // from the model.
                __output.Write(this.Url.Action("Test", new { controller = "Examing", materialId = this.Model.MaterialId, profileId = this.Model.ProfileId }));
                
                #line default
                #line hidden
                
                #line 33 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                __output.Write("\';\"");
                
                #line default
                #line hidden
                
                #line 33 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // Closes the li start tag and writes the enabled icon (group id table, blue fill,
                // 21 by 20 view box). It then opens the label anchor.
                __output.Write(">\n            <svg width=\"21\" height=\"20\" viewBox=\"0 0 21 20\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\n                <g id=\"table\">\n                    <g id=\"Vector\">\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M6.48285 1.16702C6.48285 0.867669 6.72206 0.625 7.01715 0.625H13.9829C14.2779 0.625 14.5171 0.867669 14.5171 1.16702V4.70018C14.5171 4.99953 14.2779 5.2422 13.9829 5.2422H7.01715C6.72206 5.2422 6.48285 4.99953 6.48285 4.70018V1.16702ZM7.55145 1.70903V4.15816H13.4486V1.70903H7.55145Z\" fill=\"#2D89DC\"/>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M4.12183 3.17646C4.08139 3.21749 4.0686 3.26065 4.0686 3.28706V18.1264C4.0686 18.1528 4.08139 18.1959 4.12183 18.237C4.16227 18.278 4.20481 18.291 4.23087 18.291H16.7691C16.7952 18.291 16.8377 18.278 16.8782 18.237C16.9186 18.1959 16.9314 18.1528 16.9314 18.1264V3.28706C16.9314 3.26065 16.9186 3.21749 16.8782 3.17646C16.8377 3.13543 16.7952 3.12245 16.7691 3.12245H13.9829C13.6878 3.12245 13.4486 2.87978 13.4486 2.58044C13.4486 2.28109 13.6878 2.03842 13.9829 2.03842H16.7691C17.4337 2.03842 18 2.61294 18 3.28706V18.1264C18 18.8005 17.4337 19.375 16.7691 19.375H4.23087C3.56625 19.375 3 18.8005 3 18.1264V3.28706C3 2.61294 3.56625 2.03842 4.23087 2.03842H7.01715C7.31223 2.03842 7.55145 2.28109 7.55145 2.58044C7.55145 2.87978 7.31223 3.12245 7.01715 3.12245H4.23087C4.20481 3.12245 4.16227 3.13543 4.12183 3.17646Z\" fill=\"#2D89DC\"/>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M11.4459 9.29202C11.4459 8.99267 11.6801 8.75 11.969 8.75H14.9769C15.2658 8.75 15.5 8.99267 15.5 9.29202C15.5 9.59136 15.2658 9.83403 14.9769 9.83403H11.969C11.6801 9.83403 11.4459 9.59136 11.4459 9.29202Z\" fill=\"#2D89DC\"/>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M8.71492 7.65959C8.91973 7.4468 9.25312 7.4468 9.45793 7.65959C9.66105 7.87062 9.66105 8.21145 9.45793 8.42248L7.41621 10.5437C7.2114 10.7565 6.87801 10.7565 6.6732 10.5437L5.65234 9.48308C5.44922 9.27206 5.44922 8.93122 5.65234 8.7202C5.85715 8.50741 6.19054 8.50741 6.39535 8.7202L7.0447 9.39483L8.71492 7.65959ZM9.19615 7.9225C9.13519 7.85917 9.03766 7.85917 8.9767 7.9225L7.17559 9.79373C7.14109 9.82958 7.09393 9.84977 7.0447 9.84977C6.99548 9.84977 6.94832 9.82958 6.91381 9.79373L6.13357 8.98311C6.07261 8.91977 5.97508 8.91977 5.91412 8.98311C5.85145 9.04821 5.85145 9.15507 5.91412 9.22017L6.93498 10.2808C6.99594 10.3441 7.09347 10.3441 7.15443 10.2808L9.19615 8.15957C9.25882 8.09446 9.25882 7.98761 9.19615 7.9225Z\" fill=\"#2D89DC\"/>\n                        <path d=\"M8.9767 7.9225C9.03766 7.85917 9.13519 7.85917 9.19615 7.9225C9.25882 7.98761 9.25882 8.09446 9.19615 8.15957L7.15443 10.2808C7.09347 10.3441 6.99594 10.3441 6.93498 10.2808L5.91412 9.22017C5.85145 9.15507 5.85145 9.04821 5.91412 8.98311C5.97508 8.91977 6.07261 8.91977 6.13357 8.98311L6.91381 9.79373C6.94832 9.82958 6.99548 9.84977 7.0447 9.84977C7.09393 9.84977 7.14109 9.82958 7.17559 9.79373L8.9767 7.9225Z\" fill=\"#2D89DC\"/>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M11.4459 14.292C11.4459 13.9927 11.6801 13.75 11.969 13.75H14.9769C15.2658 13.75 15.5 13.9927 15.5 14.292C15.5 14.5914 15.2658 14.834 14.9769 14.834H11.969C11.6801 14.834 11.4459 14.5914 11.4459 14.292Z\" fill=\"#2D89DC\"/>\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M8.71492 12.6596C8.91973 12.4468 9.25312 12.4468 9.45793 12.6596C9.66105 12.8706 9.66105 13.2115 9.45793 13.4225L7.41621 15.5437C7.2114 15.7565 6.87801 15.7565 6.6732 15.5437L5.65234 14.4831C5.44922 14.2721 5.44922 13.9312 5.65234 13.7202C5.85715 13.5074 6.19054 13.5074 6.39535 13.7202L7.0447 14.3948L8.71492 12.6596ZM9.19615 12.9225C9.13519 12.8592 9.03766 12.8592 8.9767 12.9225L7.17559 14.7937C7.14109 14.8296 7.09393 14.8498 7.0447 14.8498C6.99548 14.8498 6.94832 14.8296 6.91381 14.7937L6.13357 13.9831C6.07261 13.9198 5.97508 13.9198 5.91412 13.9831C5.85145 14.0482 5.85145 14.1551 5.91412 14.2202L6.93498 15.2808C6.99594 15.3441 7.09347 15.3441 7.15443 15.2808L9.19615 13.1596C9.25882 13.0945 9.25882 12.9876 9.19615 12.9225Z\" fill=\"#2D89DC\"/>\n                        <path d=\"M8.9767 12.9225C9.03766 12.8592 9.13519 12.8592 9.19615 12.9225C9.25882 12.9876 9.25882 13.0945 9.19615 13.1596L7.15443 15.2808C7.09347 15.3441 6.99594 15.3441 6.93498 15.2808L5.91412 14.2202C5.85145 14.1551 5.85145 14.0482 5.91412 13.9831C5.97508 13.9198 6.07261 13.9198 6.13357 13.9831L6.91381 14.7937C6.94832 14.8296 6.99548 14.8498 7.0447 14.8498C7.09393 14.8498 7.14109 14.8296 7.17559 14.7937L8.9767 12.9225Z\" fill=\"#2D89DC\"/>\n                    </g>\n                </g>\n            </svg>\n            <a");
                
                #line default
                #line hidden
                
                #line 41 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                __output.Write(" class=\"sub-navbar-link\"\r\n                href=\"#\">\n                ");
                
                #line default
                #line hidden
                
                #line 43 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // Both branches write the same ControlTestOnCourse label, so the visible text is
                // the same whether the item is active or disabled.
                __output.Write(Calvanex.I18N.Calvanex.Prepare.ControlTestOnCourse);
                
                #line default
                #line hidden
                
                #line 43 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // Ends the active item. This closing text matches the one the disabled branch
                // writes, so the markup after the if/else is the same either way.
                __output.Write("\n            </a>  \n        </li>\n        ");
                
                #line default
                #line hidden
                
            }
            else {
                
                #line default
                #line hidden
                // The disabled variant keeps the same li and label, so the bar still shows three
                // items. It has no onclick, uses a grey icon fill, and adds calvanex-link-disable
                // to the anchor.
                __output.Write("<li");
                
                #line 48 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // The disabled li keeps the plain sub-navbar-item class and gets no onclick
                // attribute. Nothing here ties the item to a URL.
                __output.Write(" class=\"sub-navbar-item\"");
                
                #line default
                #line hidden
                
                #line 48 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // The disabled icon uses a 24 by 24 view box and size, while the enabled icon uses
                // 21 by 20. Switching between the variants can therefore change the item's icon
                // dimensions.
                __output.Write(">\n            <svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\n                <g id=\"table\">\n                    <g id=\"Vector\">\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M7.17942 1.40042C7.17942 1.0412 7.46648 0.75 7.82058 0.75H16.1794C16.5335 0.75 16.8206 1.0412 16.8206 1.40042V5.64021C16.8206 5.99943 16.5335 6.29063 16.1794 6.29063H7.82058C7.46648 6.29063 7.17942 5.99943 7.17942 5.64021V1.40042ZM8.46174 2.05084V4.9898H15.5383V2.05084H8.46174Z\" fill=\"#90a4ae\" />\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M4.3462 3.81175C4.29766 3.86099 4.28232 3.91278 4.28232 3.94448V21.7516C4.28232 21.7833 4.29766 21.8351 4.3462 21.8844C4.39473 21.9336 4.44577 21.9492 4.47704 21.9492H19.523C19.5542 21.9492 19.6053 21.9336 19.6538 21.8844C19.7023 21.8351 19.7177 21.7833 19.7177 21.7516V3.94448C19.7177 3.91278 19.7023 3.86099 19.6538 3.81175C19.6053 3.76252 19.5542 3.74694 19.523 3.74694H16.1794C15.8253 3.74694 15.5383 3.45574 15.5383 3.09652C15.5383 2.73731 15.8253 2.4461 16.1794 2.4461H19.523C20.3205 2.4461 21 3.13553 21 3.94448V21.7516C21 22.5606 20.3205 23.25 19.523 23.25H4.47704C3.6795 23.25 3 22.5606 3 21.7516V3.94448C3 3.13553 3.6795 2.4461 4.47704 2.4461H7.82058C8.17468 2.4461 8.46174 2.73731 8.46174 3.09652C8.46174 3.45574 8.17468 3.74694 7.82058 3.74694H4.47704C4.44577 3.74694 4.39473 3.76252 4.3462 3.81175Z\" fill=\"#90a4ae\" />\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M13.1351 11.1504C13.1351 10.7912 13.4161 10.5 13.7628 10.5H17.3723C17.719 10.5 18 10.7912 18 11.1504C18 11.5096 17.719 11.8008 17.3723 11.8008H13.7628C13.4161 11.8008 13.1351 11.5096 13.1351 11.1504Z\" fill=\"#90a4ae\" />\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M9.8579 9.19151C10.1037 8.93616 10.5037 8.93616 10.7495 9.19151C10.9933 9.44474 10.9933 9.85374 10.7495 10.107L8.29945 12.6524C8.05367 12.9078 7.65361 12.9078 7.40783 12.6524L6.1828 11.3797C5.93907 11.1265 5.93907 10.7175 6.1828 10.4642C6.42858 10.2089 6.82864 10.2089 7.07442 10.4642L7.85365 11.2738L9.8579 9.19151ZM10.4354 9.507C10.3622 9.431 10.2452 9.431 10.172 9.507L8.01071 11.7525C7.9693 11.7955 7.91271 11.8197 7.85365 11.8197C7.79458 11.8197 7.73799 11.7955 7.69658 11.7525L6.76029 10.7797C6.68713 10.7037 6.57009 10.7037 6.49694 10.7797C6.42174 10.8579 6.42174 10.9861 6.49694 11.0642L7.72197 12.3369C7.79513 12.4129 7.91216 12.4129 7.98532 12.3369L10.4354 9.79148C10.5106 9.71335 10.5106 9.58513 10.4354 9.507Z\" fill=\"#90a4ae\" />\n                        <path d=\"M10.172 9.507C10.2452 9.431 10.3622 9.431 10.4354 9.507C10.5106 9.58513 10.5106 9.71335 10.4354 9.79148L7.98532 12.3369C7.91216 12.4129 7.79513 12.4129 7.72197 12.3369L6.49694 11.0642C6.42174 10.9861 6.42174 10.8579 6.49694 10.7797C6.57009 10.7037 6.68713 10.7037 6.76029 10.7797L7.69658 11.7525C7.73799 11.7955 7.79458 11.8197 7.85365 11.8197C7.91271 11.8197 7.9693 11.7955 8.01071 11.7525L10.172 9.507Z\" fill=\"#90a4ae\" />\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M13.1351 17.1504C13.1351 16.7912 13.4161 16.5 13.7628 16.5H17.3723C17.719 16.5 18 16.7912 18 17.1504C18 17.5096 17.719 17.8008 17.3723 17.8008H13.7628C13.4161 17.8008 13.1351 17.5096 13.1351 17.1504Z\" fill=\"#90a4ae\" />\n                        <path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M9.8579 15.1915C10.1037 14.9362 10.5037 14.9362 10.7495 15.1915C10.9933 15.4447 10.9933 15.8537 10.7495 16.107L8.29945 18.6524C8.05367 18.9078 7.65361 18.9078 7.40783 18.6524L6.1828 17.3797C5.93907 17.1265 5.93907 16.7175 6.1828 16.4642C6.42858 16.2089 6.82864 16.2089 7.07442 16.4642L7.85365 17.2738L9.8579 15.1915ZM10.4354 15.507C10.3622 15.431 10.2452 15.431 10.172 15.507L8.01071 17.7525C7.9693 17.7955 7.91271 17.8197 7.85365 17.8197C7.79458 17.8197 7.73799 17.7955 7.69658 17.7525L6.76029 16.7797C6.68713 16.7037 6.57009 16.7037 6.49694 16.7797C6.42174 16.8579 6.42174 16.9861 6.49694 17.0642L7.72197 18.3369C7.79513 18.4129 7.91216 18.4129 7.98532 18.3369L10.4354 15.7915C10.5106 15.7134 10.5106 15.5851 10.4354 15.507Z\" fill=\"#90a4ae\" />\n                        <path d=\"M10.172 15.507C10.2452 15.431 10.3622 15.431 10.4354 15.507C10.5106 15.5851 10.5106 15.7134 10.4354 15.7915L7.98532 18.3369C7.91216 18.4129 7.79513 18.4129 7.72197 18.3369L6.49694 17.0642C6.42174 16.9861 6.42174 16.8579 6.49694 16.7797C6.57009 16.7037 6.68713 16.7037 6.76029 16.7797L7.69658 17.7525C7.73799 17.7955 7.79458 17.8197 7.85365 17.8197C7.91271 17.8197 7.9693 17.7955 8.01071 17.7525L10.172 15.507Z\" fill=\"#90a4ae\" />\n                    </g>\n                </g>\n            </svg>\n            <a");
                
                #line default
                #line hidden
                
                #line 56 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                __output.Write(" class=\"calvanex-link-disable sub-navbar-link\"\r\n                href=\"#\">\n                ");
                
                #line default
                #line hidden
                
                #line 58 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                __output.Write(Calvanex.I18N.Calvanex.Prepare.ControlTestOnCourse);
                
                #line default
                #line hidden
                
                #line 58 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
                // Closes the disabled item with the same text as the active branch. This keeps the
                // list structure identical for both outcomes.
                __output.Write("\n            </a>  \n        </li>\n        ");
                
                #line default
                #line hidden
                
            }
            
            #line default
            #line hidden
            
            #line 62 "Views/ExpressTestOnCourse/SubNavbarTemplate_m.ascx"
            // Runs after either branch and closes the ul and the outer container. This is what
            // keeps the whole bar's markup balanced.
            __output.Write("</ul>\n</div>");
            
            #line default
            #line hidden
        }
#pragma warning restore 1998
        
        /// <summary>
        /// Registers __RenderTree as the control's render method. When ASP.NET renders the control,
        /// it calls that delegate with the output writer instead of rendering child controls; this
        /// method adds no child controls.
        /// </summary>
        private void @__BuildControlTree(Calvanex.Prepare.Views.ExpressTestOnCourse.SubNavbarTemplate_mUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__RenderTree));
        }
        
        /// <summary>
        /// ASP.NET calls this while setting up the control. The base call runs first so framework
        /// state exists before the string resource pointer is set and the render delegate is
        /// attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Hands the shared static resource to the control with offset 0. __RenderTree itself
            // writes every literal directly rather than reading from this resource.
            SetStringResourcePointer(Calvanex.Prepare.Views.ExpressTestOnCourse.SubNavbarTemplate_mUserControl.@__stringResource, 0);
            @__BuildControlTree(this);
        }
        
        /// <summary>
        /// Runs once per application domain, before the first instance is created or any static
        /// member is used. That fixes __stringResource before FrameworkInitialize reads it.
        /// </summary>
        static SubNavbarTemplate_mUserControl() {
            Calvanex.Prepare.Views.ExpressTestOnCourse.SubNavbarTemplate_mUserControl.@__stringResource = null;
}
    }
}
