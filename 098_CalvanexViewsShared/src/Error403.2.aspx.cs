/*
 * Renders a fixed 403 page inside the Popup master. It ignores its HandleErrorInfo model and
 * always shows the stop image, the code 403 and the 403 message. The constructor computes the file
 * dependencies for the master and the page once and stores them in static state shared by all
 * instances. FrameworkInitialize builds the tree and then attaches those dependencies. The
 * Calvanex_Body content template makes __Render_Body the render method of its container. The
 * option texts at the end are fixed Russian strings in the markup, not resource strings.
 */
namespace Calvanex.Views.Shared
{
    #pragma warning disable 1591

    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 1 "Error403.aspx"
    using Calvanex
    
    #line default
    #line hidden
    ;
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    using I18N = Calvanex.I18N;

    public class Error403Page : Calvanex.Core.Mvc.CalvanexViewPage<System.Web.Mvc.HandleErrorInfo>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Filled once, on first construction, and reused by every later instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public Error403Page()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/Error403.aspx";
            // On later constructions the dependency array is not rebuilt; the stored wrapped list
            // is used as is.
            if ((@__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/Shared/Error403.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return @__autoHandlers;
            }
            set
            {
                @__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(Error403Page @__ctrl)
        {
            #line 1 "Error403.aspx"
            
            #line default
            #line hidden
            
            #line 1 "Error403.aspx"
            // Must be assigned no later than PreInit; FrameworkInitialize runs before that, so the
            // assignment here is accepted.
            this.MasterPageFile = "/Views/Shared/Popup.master";
            
            #line default
            #line hidden
            
            #line 1 "Error403.aspx"
            this.InitializeCulture();
            
            #line default
            #line hidden

            #line 1 "Error403.aspx"
            // Binds the page body to the master's "Calvanex_Body" placeholder; if the master has
            // no placeholder with that name, the page fails to load.
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(@__Build_Control_Body));

            #line default
            #line hidden
            // Adds a newline literal to the page's own controls, after the content template is
            // registered.
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Writes static markup and localized strings; nothing in the model is read.
        /// </summary>
        private void @__Render_Body(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            
            #line 1 "Error403.aspx"
            __output.Write("\n\t\n\t");

            #line default
            #line hidden
            
            #line 4 "Error403.aspx"
__output.Write("<center>\n\t\t<table id=\"error\">\n\t\t\t<tbody>\n\t\t\t\t<tr>\n\t\t\t\t\t<td class=\"error" +
                    "-img\">\n\t\t\t\t\t\t<img src=\"");

            
            #line 7 "Error403.aspx"
                                      // The stop image path is resolved from the application root
                                      // and then encoded into the src attribute.
                                      __output.Write(System.Web.HttpUtility.HtmlEncode(Url.Content("~/Content/Images/stop.gif")));

            
            #line default
            #line hidden
            __output.Write("\" alt=\"");

            
            #line 7 "Error403.aspx"
                                                                                                                // The encoded title goes into the alt attribute,
                                                                                                                // followed by the literal " 403" in the next write.
                                                                                                                __output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Error.ErrorTitle));

            
            #line default
            #line hidden
            __output.Write(" 403\" />\n\t\t\t\t\t</td>\n\t\t\t\t\t<td class=\"error-content\">\n\t\t\t\t\t\t<h1>\n\t\t\t\t\t\t\t<s" +
                    "pan class=\"error-title\">");

            
            #line 10 "Error403.aspx"
                                                   // Unlike the alt text above, the title here is
                                                   // written without HtmlEncode.
                                                   __output.Write(I18N.Error.ErrorTitle);

            
            #line default
            #line hidden
            __output.Write("</span>\n\t\t\t\t\t\t\t<span class=\"error-code\">403</span>\n\t\t\t\t\t\t</h1>\n\t" +
                    "\t\t\t\t\t<h2>");

            
            #line 13 "Error403.aspx"
                       // The 403 message comes from the I18N resources and is encoded before it is
                       // written.
                       __output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Error.Error403Message));

            
            #line default
            #line hidden
            // The back link uses `history.go(-1)` on the client and the home link points to the
            // site root "/".
            __output.Write("</h2>\n\t\t\t\t\t\t<h3>Вы можете:</h3>\t\t\t\t\t\n\t\t\t\t\t\t<ul class=\"error-option" +
                    "s\">\n\t\t\t\t\t\t\t<li>Вернуться <a href=\"javascript:history.go(-1);\">на предыдущу" +
                    "ю страницу &gt;&gt;</a></li>\n\t\t\t\t\t\t\t<li>Перейти <a href=\"/\">на главную стран" +
                    "ицу &gt;&gt;</a></li>\t\t\t\t\t\t\t\n\t\t\t\t\t\t</ul>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>" +
                    "\n\t\t\t</tbody>\n\t\t</table>\n\t</center>\n\n");

        }
        
        private void @__Build_Control_Body(System.Web.UI.Control @__ctrl)
        {
            // Any markup on the container is replaced by the output of __Render_Body when the
            // container renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Body));
        }
        
        protected override void FrameworkInitialize()
        {
            // The base setup runs first, then the tree is built, then the shared dependencies are
            // added.
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
        }
        
        public override int GetTypeHashCode()
        {
            // Constant for this page type; each instance returns the same value.
            return 2059997535;
        }
    }
}
#pragma warning restore 1591
