using System;
using System.Collections;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.Shared
{
    public class BasicQuestionBaseMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage<Calvanex.Competition.ViewModels.BasicCompetitionViewModel>
    {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        protected ContentPlaceHolder Calvanex_BasicQuestionBase_Js;
        private ITemplate __Template_Calvanex_BasicQuestionBase_Js;
        protected ContentPlaceHolder Calvanex_BasicQuestionBase_Css;
        private ITemplate __Template_Calvanex_BasicQuestionBase_Css;
        protected ContentPlaceHolder Calvanex_BasicQuestionBase_Content;
        private ITemplate __Template_Calvanex_BasicQuestionBase_Content;
        protected ContentPlaceHolder Calvanex_Body;
        private ITemplate __Template_Calvanex_Body;

        public BasicQuestionBaseMasterPage()
        {
            AppRelativeVirtualPath = "~/Views/Shared/BasicQuestionBase.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            IList placeHolders = ContentPlaceHolders;
            placeHolders.Add("calvanex_basicquestionbase_js");
            placeHolders.Add("calvanex_basicquestionbase_css");
            placeHolders.Add("calvanex_basicquestionbase_content");
            placeHolders.Add("calvanex_body");
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_BasicQuestionBase_Js
        {
            get { return __Template_Calvanex_BasicQuestionBase_Js; }
            set { __Template_Calvanex_BasicQuestionBase_Js = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_BasicQuestionBase_Css
        {
            get { return __Template_Calvanex_BasicQuestionBase_Css; }
            set { __Template_Calvanex_BasicQuestionBase_Css = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_BasicQuestionBase_Content
        {
            get { return __Template_Calvanex_BasicQuestionBase_Content; }
            set { __Template_Calvanex_BasicQuestionBase_Content = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Body
        {
            get { return __Template_Calvanex_Body; }
            set { __Template_Calvanex_Body = value; }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        private void __BuildControlTree(BasicQuestionBaseMasterPage __ctrl)
        {
            __ctrl.MasterPageFile = "~/Views/Shared/Competition.master";
            AddContentTemplate("Calvanex_Competition_Js", new CompiledTemplateBuilder(__BuildControlContent__calvanex_basicquestionbase_js));
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Competition_Css", new CompiledTemplateBuilder(__BuildControlContent__calvanex_basicquestionbase_css));
            __parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Competition_Top", new CompiledTemplateBuilder(__BuildControlContent__calvanex_basicquestionbase_top));
            __parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Competition_Content", new CompiledTemplateBuilder(__BuildControlContent__calvanex_basicquestionbase_content));
            __parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(__BuildControlContent__calvanex_body));
            __parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        #region Контент

        private void __Render__calvanex_basicquestionbase_js(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/sync-test/js");
            Platform.RenderExtensions(!Model.IsTraining ? "/calvanex/competition/js" : "/calvanex/competition/sync-test/training-question/js");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }

        private void __BuildControlContent__calvanex_basicquestionbase_js(Control __ctrl)
        {
            __BuildControl_Calvanex_BasicQuestionBase_Js();
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(Calvanex_BasicQuestionBase_Js);
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__calvanex_basicquestionbase_js));
        }

        private ContentPlaceHolder __BuildControl_Calvanex_BasicQuestionBase_Js()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            Calvanex_BasicQuestionBase_Js = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_BasicQuestionBase_Js";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_BasicQuestionBase_Js = (ITemplate)ContentTemplates["Calvanex_BasicQuestionBase_Js"];
            }
            if (__Template_Calvanex_BasicQuestionBase_Js != null)
            {
                __Template_Calvanex_BasicQuestionBase_Js.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private void __Render__calvanex_basicquestionbase_css(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/test/css");
            if (Model.IsTraining)
            {
                __output.Write("<style>\n" +
                    "            #competition-content-wrapper {\n" +
                    "                bottom: 20px;\n" +
                    "            }\n" +
                    "        </style>\n" +
                    "        ");
                Platform.RenderExtensions("/calvanex/competition/player/css");
            }
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }

        private void __BuildControlContent__calvanex_basicquestionbase_css(Control __ctrl)
        {
            __BuildControl_Calvanex_BasicQuestionBase_Css();
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(Calvanex_BasicQuestionBase_Css);
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__calvanex_basicquestionbase_css));
        }

        private ContentPlaceHolder __BuildControl_Calvanex_BasicQuestionBase_Css()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            Calvanex_BasicQuestionBase_Css = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_BasicQuestionBase_Css";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_BasicQuestionBase_Css = (ITemplate)ContentTemplates["Calvanex_BasicQuestionBase_Css"];
            }
            if (__Template_Calvanex_BasicQuestionBase_Css != null)
            {
                __Template_Calvanex_BasicQuestionBase_Css.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private void __Render__calvanex_basicquestionbase_top(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n" +
                "    <div style=\"text-align: center; height: 80px; padding-top: 19px;\" >\n" +
                "        <div class=\"competition-info-block small-block\">\n" +
                "            <div class=\"name\">");
            __output.Write(Calvanex.I18N.Calvanex.Competition.TimeToFinish);
            __output.Write("</div>\n" +
                "            <div id=\"remaining-time\" class=\"value\"></div>\n" +
                "        </div>\n" +
                "        <div class=\"competition-info-block small-block\">\n" +
                "            <div class=\"name\">");
            __output.Write(Calvanex.I18N.Calvanex.Competition.CurrentQuestion);
            __output.Write("</div>\n" +
                "            <div data-bind=\"if: isTraining\">\n" +
                "                <div class=\"value\" data-bind=\"text:currentQuestionNumber\"></div>\n" +
                "            </div>\n" +
                "            <div id=\"current\" class=\"value\" data-bind=\"if: !isTraining\">");
            __output.Write(string.Format("{0} / ", Model.Statistics.CurrentQuestionNumber));
            __output.Write("<span class=\"white normal\">");
            __output.Write(string.Format("{0}", Model.Statistics.TotalQuestions));
            __output.Write("</span> </div>\n" +
                "        </div>\n" +
                "    </div>\n" +
                "    <div style=\"position: absolute; right: 47px; top: 19px;\">\n" +
                "        ");
            if (Model.ShowPlace)
            {
                __output.Write("<div class=\"competition-info-block small-block\">\n" +
                    "            <div class=\"name\">");
                __output.Write(Calvanex.I18N.Calvanex.Competition.PlaceInTheCompetition);
                __output.Write("</div>\n" +
                    "            <div data-bind=\"if: isTraining\">\n" +
                    "                <div class=\"value\" data-bind=\"text:tablePlace\"></div>\n" +
                    "            </div>\n" +
                    "            <div id=\"tablePlace\" class=\"value\" data-bind=\"if: !isTraining\">");
                __output.Write(string.Format("{0}", Model.Statistics.TablePlace));
                __output.Write("</div>\n        </div>\n         ");
            }
            if (Model.ShowErrors)
            {
                __output.Write("<div class=\"competition-info-block small-block\">\n" +
                    "            <div class=\"name\">");
                __output.Write(Calvanex.I18N.Calvanex.Competition.TotalErrors);
                __output.Write("</div>\n" +
                    "            <div data-bind=\"if: isTraining\">\n" +
                    "                <div class=\"value\" data-bind=\"text:incorrectAnswers\"></div>\n" +
                    "            </div>\n" +
                    "            <div id=\"incorrectAnswers\" class=\"value white\" data-bind=\"if: !isTraining\">");
                __output.Write(string.Format("{0}", Model.Statistics.IncorrectAnswers));
                __output.Write("</div>\n        </div>\n        ");
            }
            __output.Write("</div>\n");
        }

        private void __BuildControlContent__calvanex_basicquestionbase_top(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__calvanex_basicquestionbase_top));
        }

        private void __Render__calvanex_basicquestionbase_content(HtmlTextWriter __output, Control parameterContainer)
        {
            __output.Write("\n    ");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n\n" +
                "    <script>\n" +
                "        $(function() {\n" +
                "            var timeContainer = $('#remaining-time'),\n" +
                "                totalSeconds = ");
            __output.Write((int)Model.Statistics.TimeLeft.TotalSeconds);
            __output.Write(";\n\n" +
                "            $.Calvanex.Timer.init(totalSeconds, timeContainer, function() {\n" +
                "                window.location = '");
            __output.Write(Url.Action("FinalPage", "CompetitionTest"));
            __output.Write("';\n" +
                "            });\n\n" +
                "            $('input:not([type=hidden])').olimpcheckradio({ clickable: false }).bind('checkedchanged', function(ev, checked) {\n" +
                "                var parent = $(this).parents(3);\n" +
                "                if (checked)\n" +
                "                    parent.addClass(\"selected\");\n" +
                "                else\n" +
                "                    parent.removeClass(\"selected\");\n" +
                "            });\n" +
                "            $('button').olimpbutton();\n" +
                "            $('.competition-answers li').on('click', function(ev) {\n" +
                "                $(this).find('input').olimpcheckradio('emulateClick');\n" +
                "            });\n" +
                "        })\n" +
                "    </script>\n");
        }

        private void __BuildControlContent__calvanex_basicquestionbase_content(Control __ctrl)
        {
            __BuildControl_Calvanex_BasicQuestionBase_Content();
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(Calvanex_BasicQuestionBase_Content);
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__calvanex_basicquestionbase_content));
        }

        private ContentPlaceHolder __BuildControl_Calvanex_BasicQuestionBase_Content()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            Calvanex_BasicQuestionBase_Content = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_BasicQuestionBase_Content";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_BasicQuestionBase_Content = (ITemplate)ContentTemplates["Calvanex_BasicQuestionBase_Content"];
            }
            if (__Template_Calvanex_BasicQuestionBase_Content != null)
            {
                __Template_Calvanex_BasicQuestionBase_Content.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }

        private void __BuildControlContent__calvanex_body(Control __ctrl)
        {
            IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new LiteralControl("\n    "));
            __BuildControl_Calvanex_Body();
            __parser.AddParsedSubObject(Calvanex_Body);
            __parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        private ContentPlaceHolder __BuildControl_Calvanex_Body()
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            Calvanex_Body = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "Calvanex_Body";
            if (ContentTemplates != null)
            {
                __Template_Calvanex_Body = (ITemplate)ContentTemplates["Calvanex_Body"];
            }
            if (__Template_Calvanex_Body != null)
            {
                __Template_Calvanex_Body.InstantiateIn(placeHolder);
            }
            return placeHolder;
        }
        #endregion Контент

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        static BasicQuestionBaseMasterPage()
        {
        }
    }
}
