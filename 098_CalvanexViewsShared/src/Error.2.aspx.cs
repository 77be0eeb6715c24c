/*
 * Renders a general error page inside the Popup master from a HandleErrorInfo model. It shows an
 * image, the title, an HTTP status code, a message, and links for what the user can do next. On
 * the first construction the constructor computes the file dependencies on the master and on the
 * page and stores them in static state that every instance reuses. FrameworkInitialize builds the
 * tree (master page, culture, body template) and then attaches those dependencies. The body
 * template sets __Render_Body as its container's render delegate. That method picks the code and
 * message from the model before writing the HTML.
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
    
    #line 1 "Error.aspx"
    using Calvanex
    
    #line default
    #line hidden
    ;
    using Calvanex.Core.Mvc;
    using Calvanex.Core.Mvc.Security;
    
    #line default
    #line hidden
    using I18N = Calvanex.I18N;

    public class ErrorPage : Calvanex.Core.Mvc.CalvanexViewPage<System.Web.Mvc.HandleErrorInfo>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Computed once from the two paths in the constructor, then handed to
        /// AddWrappedFileDependencies by every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public ErrorPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/Error.aspx";
            if ((@__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[2];
                // The master path is root-relative while the page path uses the `~` app-relative
                // form; both are listed so the page depends on either file.
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/Shared/Error.aspx";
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
        
        private void @__BuildControlTree(ErrorPage @__ctrl)
        {
            #line 1 "Error.aspx"
            
            #line default
            #line hidden
            
            #line 1 "Error.aspx"
            // Set during FrameworkInitialize, which runs before PreInit ends; ASP.NET rejects
            // changes to MasterPageFile after that point.
            this.MasterPageFile = "/Views/Shared/Popup.master";
            
            #line default
            #line hidden
            
            #line 1 "Error.aspx"
            this.InitializeCulture();
            
            #line default
            #line hidden

            #line 1 "Error.aspx"
            // The name must match a content placeholder in Popup.master; when the master
            // instantiates it, the builder calls __Build_Control_Body on the placeholder's
            // container.
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(@__Build_Control_Body));

            #line default
            #line hidden
        }

        private void @__Render_Body(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            
            #line 2 "Error.aspx"
            __output.Write("\n    ");

            #line default
            #line hidden
            
            #line 4 "Error.aspx"
  
        // Defaults used when there is no model or no exception: status 500 and the generic
        // message.
        int code = 500;
        string message = I18N.Error.Error500Message;
        bool hasNoActivatedScope = false;
        if (Model != null)
        {
            // An HttpException supplies both the code and the message. For example, an
            // HttpException with code 404 and message "Not found" gives code 404 and `<h2>` "Not
            // found".
            HttpException exception = Model.Exception as HttpException;
            if (exception != null)
            {
                code = exception.GetHttpCode();
                message = exception.Message;
            }
            else
            {
                // Any other exception leaves the code at 500 and appends its text: an exception
                // with message "x" yields "<Error500Message>: x".
                if (Model.Exception != null)
                    message = string.Format("{0}: {1}", message, Model.Exception.Message);

                // Only checked outside the HttpException branch, so an HttpException never
                // triggers the activation link below.
                hasNoActivatedScope = Model.Exception is NotActivatedException;
            }
        }

            
            #line default
            #line hidden
            __output.Write("<center>\n        <table id=\"error\">\n            <tbody>\n                <tr>\n           " +
                    "         <td class=\"error-img\">\n                        <img src=\"");

            
            #line 22 "Error.aspx"
                                      // Url.Content maps the `~` path against the application root
                                      // before it is HTML-encoded into the src attribute.
                                      __output.Write(System.Web.HttpUtility.HtmlEncode(Url.Content("~/Content/Images/attention.gif")));

            
            #line default
            #line hidden
            __output.Write("\" alt=\"");

            
            #line 22 "Error.aspx"
                                                                                                                __output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Error.ErrorTitle));

            
            #line default
            #line hidden
            
            #line 22 "Error.aspx"
                                                                                                                               // The code is an int here; HtmlEncode receives it as
                                                                                                                               // an object and writes its string form.
                                                                                                                               __output.Write(System.Web.HttpUtility.HtmlEncode(code));

            
            #line default
            #line hidden
            __output.Write("\" />\n                    </td>\n                    <td class=\"error-content\">" +
                    "\n                        <h1>\n                            <span class=\"error-t" +
                    "itle\">");

            
            #line 25 "Error.aspx"
                                    __output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Error.ErrorTitle));

            
            #line default
            #line hidden
            __output.Write("</span>\n                            <span class=\"error-code\">");

            
            #line 26 "Error.aspx"
                                                __output.Write(System.Web.HttpUtility.HtmlEncode(code));

            
            #line default
            #line hidden
            __output.Write("</span>\n                        </h1>\n                        <h2>");

            
            #line 28 "Error.aspx"
                       // The message can carry raw exception text, so it is encoded before it is
                       // written.
                       __output.Write(System.Web.HttpUtility.HtmlEncode(message));

            
            #line default
            #line hidden
            __output.Write("</h2>\n                        <h3>");

            
            #line 29 "Error.aspx"
                       // The resource strings in the options list are written without encoding, so
                       // they reach the page exactly as stored.
                       __output.Write(I18N.Shared.YouCan);

            
            #line default
            #line hidden
            __output.Write("</h3>\n                        <ul class=\"error-options\">\n              " +
                    "              ");

            
            #line 31 "Error.aspx"
                                 // The activation link is added only for a NotActivatedException;
                                 // the back and home links follow in every case.
                                 if (hasNoActivatedScope)
                                { 
            
            #line default
            #line hidden
            __output.Write("<li>");

            
            #line 32 "Error.aspx"
                                   __output.Write(I18N.Shared.Go);

            
            #line default
            #line hidden
            __output.Write(" <a href=\"");

            
            #line 32 "Error.aspx"
                                                           // Builds the URL for the Generate action of the
                                                           // GenerateBinding controller, with scope set to
                                                           // "Admin".
                                                           __output.Write(Url.Action("Generate", "GenerateBinding", new { scope = "Admin" }));

            
            #line default
            #line hidden
            __output.Write("\">");

            
            #line 32 "Error.aspx"
                                                                                                                   __output.Write(I18N.Shared.ToActivationPage);

            
            #line default
            #line hidden
            __output.Write(" &gt;&gt;</a></li>\n                            ");

            
            #line 33 "Error.aspx"
                                 } 
            
            #line default
            #line hidden
            __output.Write("<li>");

            
            #line 33 "Error.aspx"
                                                       __output.Write(I18N.Shared.GoBack);

            
            #line default
            #line hidden
            // Goes back one step in the browser history on the client; no server round trip is
            // involved.
            __output.Write(" <a href=\"javascript:history.go(-1);\">");

            
            #line 33 "Error.aspx"
                                                                                          __output.Write(I18N.Shared.ToPreviousPage);

            
            #line default
            #line hidden
            __output.Write(" &gt;&gt;</a></li>\n                            <li>");

            
            #line 34 "Error.aspx"
                           __output.Write(I18N.Shared.Go);

            
            #line default
            #line hidden
            __output.Write(" <a href=\"/\">");

            
            #line 34 "Error.aspx"
                                       __output.Write(I18N.Shared.ToHomePage);

            
            #line default
            #line hidden
            __output.Write(" &gt;&gt;</a></li>\n                        </ul>\n                    </t" +
                    "d>\n                </tr>\n            </tbody>\n        </table>\n    </cente" +
                    "r>\n");
        }
        
        private void @__Build_Control_Body(System.Web.UI.Control @__ctrl)
        {
            // The container gets no child controls; its whole output comes from __Render_Body at
            // render time.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Body));
        }
        
        protected override void FrameworkInitialize()
        {
            // Order matters: the tree, with its master page and body template, is built before the
            // dependencies computed in the constructor are attached.
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
        }
        
        public override int GetTypeHashCode()
        {
            // Fixed constant for this page type, so it is the same for every instance.
            return 1531690494;
        }
    }
}
#pragma warning restore 1591
