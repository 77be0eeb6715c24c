/*
 * Renders a boolean model as a small centered icon: a check-circle icon styled "ui-state-default"
 * when the model is true, or a close-circle icon styled "ui-state-error" when it is false.
 * FrameworkInitialize calls __BuildControlTree, which registers __RenderTree as the control's
 * render delegate. When the control renders, __RenderTree reads Model and writes the matching
 * markup to the supplied writer. The static fields are shared by every instance of the control.
 */
#pragma warning disable 1591

namespace Calvanex.Views.Shared {
    #line 1 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    
    #line default
    #line hidden
    
    #line 3 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 4 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 6 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 7 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 8 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 9 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 10 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    
    #line default
    #line hidden
    
    #line 11 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using Calvanex;
    
    #line default
    #line hidden
    
    #line 12 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using JALNOTIX.Core;
    
    #line default
    #line hidden
    
    #line 13 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using Calvanex.Domain.Exam.NHibernate;
    
    #line default
    #line hidden
    
    #line 14 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using Calvanex.Domain.Exam;
    
    #line default
    #line hidden
    
    #line 15 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    
    #line default
    #line hidden
    
    #line 16 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    
    #line default
    #line hidden
    
    #line 17 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    
    #line default
    #line hidden
    
    #line 18 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    
    #line 19 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
    using Calvanex.UI;
    
    #line default
    #line hidden
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Preview;
    using System.Web.Preview.UI;
    using System.Web.Preview.UI.Controls;
    using System.Web.Preview.UI.Controls.Ria;
    
    
    /// <summary>
    /// The type argument bool makes Model a bool, which __RenderTree tests directly without any
    /// conversion.
    /// </summary>
    public class BooleanUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<bool> {
        
        /// <summary>
        /// Static, so the first construction sets it and it then stays true for every later
        /// instance.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 during FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Static backing field for AutoHandlers, so its value is shared across all instances
        /// rather than held per control.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the app-relative virtual path the framework uses to identify this control.
        /// </summary>
        public BooleanUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/Boolean.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Both accessors go through the static field, so a value set on one instance is seen by
        /// every other instance.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                // Reads the application through Context, so it needs a current HTTP context when
                // accessed.
                return this.Context.ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // This direct cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the control's whole output to __output; the markup depends only on the value of
        /// Model.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            
            #line 3 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
            // For example, Model = true emits the check icon inside a "ui-state-default" center
            // element; Model = false takes the else branch instead.
            if (Model) {
                
                #line default
                #line hidden
                
                #line 4 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
                @__output.Write("<center class=\"ui-state-default\" style=\"border: 0\">\n\t\t<div class=\"ui-icon ui-ic" +
                        "on-circle-check\"></div>\n\t</center>\n");
                
                #line default
                #line hidden
                
                #line 6 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
            }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 7 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
                    // The false case uses "ui-state-error" and the close-circle icon, so false
                    // values are marked with the error state style.
                    @__output.Write("<center class=\"ui-state-error\" style=\"border: 0\">\n\t\t<div class=\"ui-icon ui-i" +
                            "con-circle-close\"></div>\n\t</center>\n");
                    
                    #line default
                    #line hidden
                    
                    #line 11 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
                }
            
            #line default
            #line hidden
            
            #line 11 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
            // Writes an empty string to Response, which adds no characters to the page.
            Response.Write("");
            
            #line default
            #line hidden
            ;
        }
        
        private void @__BuildControlTree(BooleanUserControl @__ctrl) {
            
            #line 1 "H:\Calvanex\Calvanex\Areas\Manage\Views\Shared\Boolean.ascx"
            // Once a render delegate is set, rendering this control calls __RenderTree with the
            // writer instead of the default child-control rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
            
            #line default
            #line hidden
        }
        
        protected override void FrameworkInitialize() {
            // The base initialization runs first, before the string resource pointer and the
            // render delegate are set.
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            // This must run before the control renders, or __RenderTree is never registered and
            // the icon markup is not written.
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
