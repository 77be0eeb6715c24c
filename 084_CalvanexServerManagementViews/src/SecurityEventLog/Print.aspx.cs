/*
 * Renders a printable list of security events inside Popup.master. The head region sets the page
 * title, the css region adds a fixed style block, and the body region writes a numbered HTML table
 * of Model.Events and then a button that calls window.print(). FrameworkInitialize registers one
 * template builder per master region. Each builder either adds the literal style block or installs
 * a render delegate that writes HTML straight to the output when the region renders. The
 * file-dependency list is built by the first instance and kept in static fields that every later
 * instance shares.
 */
namespace Calvanex.ServerManagement.Views.SecurityEventLog
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.ServerManagement.ViewModels;
    using I18N = global::Calvanex.I18N;

    #region PrintPage class

    /// <summary>
    /// Printable security event log. It fills the Calvanex_Head, Calvanex_Css and Calvanex_Body
    /// regions of Popup.master and reads its rows from Model.Events.
    /// </summary>
    public class PrintPage : CalvanexViewPage<SecurityEventLogPrintViewModel>, IRequiresSessionState, IHttpHandler
    {

    #region constructors and destructors

        public PrintPage()
        {
            this.AppRelativeVirtualPath = "~/Views/SecurityEventLog/Print.aspx";
            // Only the first instance builds the list, which covers this page and its master. The
            // result goes into the static __fileDependencies, and every later instance reuses it.
            if (!__initialized)
            {
                string[] dependencies = new string[] { "/Views/Shared/Popup.master", "~/Views/SecurityEventLog/Print.aspx" };
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

    #endregion
    #region protected methods

        [Obsolete]
        protected override int AutoHandlers { get { return __autoHandlers; } set { __autoHandlers = value; } }
        protected HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        protected global::System.Web.Profile.DefaultProfile       Profile     { get { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; } }

        private void __BuildControlTree(PrintPage __ctrl)
        {
            // Each template below is keyed by a region name that Popup.master has to offer. A
            // content name the master does not list makes the page fail when the master is
            // applied.
            this.MasterPageFile = "/Views/Shared/Popup.master";
                    this.InitializeCulture();
                    this.AddContentTemplate(@"Calvanex_Head", new CompiledTemplateBuilder(this.__BuildControl__bctrl_53));
                    global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

                    __parser.AddParsedSubObject(new LiteralControl("\n\n\n"));

                    this.AddContentTemplate(@"Calvanex_Css", new CompiledTemplateBuilder(this.__BuildControl__bctrl_54));
                    __parser.AddParsedSubObject(new LiteralControl("\n\n"));

                    this.AddContentTemplate(@"Calvanex_Body", new CompiledTemplateBuilder(this.__BuildControl__bctrl_55));

        }

        private void __Render__bctrl_53(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n    ");
// The title is assigned only when this region renders, so it replaces any title set earlier in the
// request.
this.Page.Title = I18N.Calvanex.SecurityEventLog.SecurityEventLogTitle;
        }
        
        private void __BuildControl__bctrl_53(Control __ctrl)
        {
            // The region gets no child controls, so all of its output is what __Render__bctrl_53
            // writes. The body region at __BuildControl__bctrl_55 works the same way.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_53));
            
        }

        private void __BuildControl__bctrl_54(Control __ctrl)
        {
            global::System.Web.UI.IParserAccessor __parser = (global::System.Web.UI.IParserAccessor)__ctrl;

            // The table draws its own top and left border, each row a bottom border and each cell
            // a right border, which gives one line per edge. The print media rule hides the print
            // button on paper.
            __parser.AddParsedSubObject(new LiteralControl(@"
    <style type=""text/css"">
        * {
            font-family: Arial;
            font-weight: normal;
        }

        body {
            padding: 20px 10px;
        }

        table {
            width: 100%;
            border-collapse: collapse;
            border: solid 1px black;
            border-bottom: 0;
            border-right: 0;
            margin: 10px 0;
        }

            table tr {
                border-bottom: solid 1px black;
            }

                table tr th,
                table tr td {
                    border-right: solid 1px black;
                    padding: 3px;
                }

        .separated-line {
            margin: 20px 0;
        }

        @media print {
            button {
                display: none;
            }
        }
    </style>
"));

        }
        private void __Render__bctrl_55(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write(@"

    <table>
        <thead>
            <tr>
                <th>№</th>
                <th>");
__output.Write(I18N.Calvanex.SecurityEventLog.EventDate);
                    __output.Write("</th>\n                <th>");
__output.Write(I18N.Calvanex.SecurityEventLog.EventTime);
                    __output.Write("</th>\n                <th>");
__output.Write(I18N.Calvanex.SecurityEventLog.EventType);
                    __output.Write("</th>\n                <th>");
__output.Write(I18N.Calvanex.SecurityEventLog.IpAddress);
                    __output.Write("</th>\n                <th>");
__output.Write(I18N.Calvanex.SecurityEventLog.SystemUserLogin);
                    __output.Write("</th>\n                <th>");
__output.Write(I18N.Calvanex.SecurityEventLog.SystemNode);
                    __output.Write("</th>\n            </tr>\n        </thead>\n        ");
// Select pairs each event with a 1-based number, so index 0 shows 1 and index 2 shows 3. With no
// events only the header row is written. A null Events makes Select throw ArgumentNullException.
foreach (var @event in this.Model.Events.Select((e, i) => new 
{
    Event = e,
    Number = i + 1
}))
        {
              __output.Write("<tr>\n            <td>");
// The number is an int and is written as is. Every value taken from the event goes through
// HtmlEncode, so text from the log cannot add markup to the page.
__output.Write(@event.Number);
                    __output.Write("</td>\n            <td>");
__output.Write(HttpUtility.HtmlEncode(@event.Event.GetEventDate()));
                    __output.Write("</td>\n            <td>");
__output.Write(HttpUtility.HtmlEncode(@event.Event.GetEventTime()));
                    __output.Write("</td>\n            <td>");
__output.Write(HttpUtility.HtmlEncode(@event.Event.GetEventTypeName()));
                    __output.Write("</td>\n            <td>");
__output.Write(HttpUtility.HtmlEncode(@event.Event.GetIpAddress()));
                    __output.Write("</td>\n            <td>");
__output.Write(HttpUtility.HtmlEncode(@event.Event.GetSystemUserLogin()));
                    __output.Write("</td>\n            <td>");
// GetNodeName receives the localized default node title as its argument.
__output.Write(HttpUtility.HtmlEncode(@event.Event.GetNodeName(I18N.Calvanex.Splash.DefaultNodeTitle)));
                    __output.Write("</td>\n        </tr>\n        ");
}
                    __output.Write("</table>\n\n    <div class=\"separated-line\">\n        <button onclick=\"window.prin" +
                             "t()\">");
__output.Write(I18N.Domain.Employee.Print);
                    __output.Write("</button>\n    </div>\n\n");
        }
        
        private void __BuildControl__bctrl_55(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_55));
            
        }

    #endregion
    #region overridden methods

        protected override void FrameworkInitialize()
        {
            // Base setup runs first. Then the string resource pointer is registered, the region
            // templates are built and the shared file dependencies are attached. ValidateInput
            // turns on request validation, so form, query and cookie values are checked when they
            // are next read.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 565354308;
        }
    
    #endregion
    #region Fields

        private static bool    __initialized;
        private static object        __stringResource;
        /// <summary>
        /// Built once in the constructor and attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object        __fileDependencies;
        private static int    __autoHandlers;
    
    #endregion
    }
    #endregion
}
