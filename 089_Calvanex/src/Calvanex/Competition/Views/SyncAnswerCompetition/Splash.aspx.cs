/*
 * Shows a waiting splash inside Popup.master and sends the browser to the SyncAnswerCompetition
 * Index page once the competition has started. The Css region adds the layout bundle and removes
 * the wrapper's background image, and the Body region holds static markup. The Js region polls
 * CheckCompetitionHasBeenStarted every 500 ms and redirects when a response reports
 * hasBeenStarted.
 */
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.SyncAnswerCompetition
{
    public class SplashPage : CalvanexViewPage, IRequiresSessionState
    {
        public SplashPage()
        {
            AppRelativeVirtualPath = "~/Views/SyncAnswerCompetition/Splash.aspx";
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree(this);
            // As on the Index page, request validation is enabled only after the control tree
            // exists.
            Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            // ASP.NET includes this value when validating view state for the type, so it must not
            // vary between instances.
            return 2082900566;
        }

        private void BuildControlTree(SplashPage page)
        {
            Title = "ОЛИМПОКС";
            // Unlike the Index page, this page uses Popup.master, so the three region ids below
            // must be placeholders of that master.
            MasterPageFile = "/Views/Shared/Popup.master";
            InitializeCulture();
            IParserAccessor parser = page;
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(BuildCssContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(BuildJsContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(BuildBodyContent));
        }

        private void BuildCssContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderCssContent);
        }

        private void RenderCssContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // The inline rule comes after the layout bundle, so it wins over any wrapper
            // background that bundle sets with equal specificity.
            Platform.RenderExtensions("/calvanex/competition/layout/css");
            output.Write("<style>\n        body .wrapper { background-image: none; }\n    </style>\n");
        }

        private void BuildJsContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderJsContent);
        }

        /// <summary>
        /// The interval keeps firing until a response reports hasBeenStarted and the redirect
        /// leaves the page, so a slow server can have several requests outstanding at once.
        /// </summary>
        private void RenderJsContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <script type=\"text/javascript\">\n        $(function() {\n            setInterval(function() {\n                $.get('");
            output.Write(Url.Action("CheckCompetitionHasBeenStarted", "SyncAnswerCompetition"));
            output.Write("', function(response) {\n                    if (response.hasBeenStarted) {\n                        window.location.href = '");
            output.Write(Url.Action("Index", "SyncAnswerCompetition"));
            output.Write("';\n                    }\n                });\n            }, 500);\n        });\n\t</script>\n");
        }

        /// <summary>
        /// Static markup only. The nested divs are empty and carry nothing but their ids.
        /// </summary>
        private void BuildBodyContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl("\n        <div id=\"start-testing-center\">\n            <div id=\"start-testing-center-bottom\">\n            </div>\n        </div>\n"));
        }
    }
}
