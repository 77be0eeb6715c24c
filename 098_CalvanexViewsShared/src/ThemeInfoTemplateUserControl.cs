namespace Calvanex.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Mvc;
    using Calvanex;
    
    
    public class ThemeInfoTemplateUserControl : ViewUserControl
    {
        private static bool __initialized;

        private static object __stringResource;

        private static int __autoHandlers;

        static ThemeInfoTemplateUserControl()
        {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetCompilerFileGenerator", "17.0.0.0")]
        public ThemeInfoTemplateUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/ThemeInfoTemplate.ascx";
            if ((ThemeInfoTemplateUserControl.__initialized == false))
            {
                ThemeInfoTemplateUserControl.__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetCompilerFileGenerator", "17.0.0.0")]
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return ThemeInfoTemplateUserControl.__autoHandlers;
            }
            set
            {
                ThemeInfoTemplateUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Gets the HttpApplication instance.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Gets the Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetCompilerFileGenerator", "17.0.0.0")]
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            
            #line 1 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
 __output.Write("<script id=\"themeInfoTemplate\" type=\"text/html\">\n" +
"    <div class=\"theme-container theme-container-d row\" data-bind=\"template: { afterRender: templateLoaded }\">\n" +
"        <div class=\"left-side col-2\">\n" +
"            <div class=\"h-100\">\n" +
"                <div class=\"theme-number-container\">\n" +
"                    <div class=\"const-text\">");

            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                    __output.Write(Calvanex.I18N.Calvanex.Prepare.ThemeNumber);

            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                       __output.Write("</div>\n" +
"                    <div class=\"theme-number-value\" data-bind=\"text: $.i18n.t(\'themeNumber\') + Number()\"></div>\n" +
"                </div>\n" +
"                <div class=\"theme-complexity\">\n" +
"                    <div class=\"const-text\">");

            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                    __output.Write(Calvanex.I18N.Calvanex.Prepare.Complexity);

            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                      __output.Write("</div>\n" +
"                    <div class=\"segment-back\">\n" +
"                        <!-- ko foreach: Array(10) -->\n" +
"                        <div class=\"segment-block\">\n" +
"                            <div class=\"segment\" data-bind=\"css: { \'segment-invisible\': $index() >= $parent.Complexity() }\"></div>\n" +
"                            <div class=\"separator\"></div>\n" +
"                        </div>\n" +
"                        <!-- /ko -->\n" +
"                    </div>\n" +
"                </div>\n" +
"                <!-- ko if: $data.hasOwnProperty(\'ReadinessPercentage\') -->\n" +
"                    <div class=\"theme-progress\">\n" +
"                        <div class=\"row d-flex justify-content-left\">\n" +
"                            <div class=\"col-md-6\">\n" +
"                                <div class=\"pie-chart\" data-bind=\"\n" +
"                                    style: { \n" +
"                                        \'--correct-percent\': ReadinessPercentage() + \'%\', \n" +
"                                        \'--correct-wrong-percent\': \'0%\' \n" +
"                                    }\">\n" +
"                                    <span class=\"pie-chart__label\" data-bind=\"text: ReadinessPercentage() + \'%\'\"></span>\n" +
"                                    <div class=\"pie-chart__tooltip\">\n" +
"                                        <span data-bind=\"text: ReadinessPercentage() + \'");

            
            #line default
            #line hidden
            
            #line 35 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                                                     __output.Write(Calvanex.I18N.Calvanex.Prepare.InteractiveModulesCompleted);

            
            #line default
            #line hidden
            
            #line 35 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                                                                                      __output.Write("\'\"></span>\n" +
"                                    </div>\n" +
"                                </div>\n" +
"                            </div>\n" +
"                        </div>\n" +
"                    </div>\n" +
"                <!-- /ko -->\n" +
"            </div>\n" +
"        </div>\n" +
"        <div class=\"middle-side col\">\n" +
"            <div class=\"middle-header\">\n" +
"                <div class=\"const-text d-inline-block pe-1\">");

            
            #line default
            #line hidden
            
            #line 47 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                            __output.Write(Calvanex.I18N.Calvanex.Prepare.ThemeName);

            
            #line default
            #line hidden
            
            #line 47 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                    __output.Write("</div>\n" +
"                <!-- ko if: Answered && Correct -->\n" +
"                    <div class=\"theme-complite\">");

            
            #line default
            #line hidden
            
            #line 49 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                              __output.Write(Calvanex.I18N.Calvanex.Prepare.ThemeCompleted);

            
            #line default
            #line hidden
            
            #line 49 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                    __output.Write("</div>\n" +
"                <!-- /ko -->\n" +
"            </div>\n" +
"            <div class=\"theme-name\" data-bind=\"text: $data.TopicShortName\"></div>    \n" +
"            <div class=\"theme-text\">\n" +
"                <div class=\"container px-0\">\n" +
"                    <div class=\"module\">\n" +
"                        <div class=\"collapse\" data-bind=\"html: $data.Topic.Description\"></div>\n" +
"                        <div class=\"collapsed-theme-text expand-btn\">\n" +
"                            <div id=\"isCollapsed\">\n" +
"                                <table>\n" +
"                                    <tr>\n" +
"                                        <td class=\"text\">");

            
            #line default
            #line hidden
            
            #line 62 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                  __output.Write(Calvanex.I18N.Calvanex.Prepare.ShowAllText);

            
            #line default
            #line hidden
            
            #line 62 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                                  __output.Write("</td>\n" +
"                                        <td><div class=\"calvanex-icon chevron-down\"></div></td>\n" +
"                                    </tr>\n" +
"                                </table>\n" +
"                            </div>\n" +
"                            <div id=\"notCollapsed\">\n" +
"                                <table>\n" +
"                                    <tr>\n" +
"                                        <td class=\"text\">");

            
            #line default
            #line hidden
            
            #line 71 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                  __output.Write(Calvanex.I18N.Calvanex.Prepare.CollapseText);

            
            #line default
            #line hidden
            
            #line 71 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                                  __output.Write("</td>\n" +
"                                        <td><div class=\"calvanex-icon chevron-up\"></div></td>\n" +
"                                    </tr>\n" +
"                                </table>\n" +
"                            </div>\n" +
"                        </div>\n" +
"                    </div>\n" +
"                </div>  \n" +
"            </div>        \n" +
"        </div>\n" +
"        <div class=\"right-side col-4 pe-0\">\n" +
"            <div class=\"course-content-container\">\n" +
"                <table>\n" +
"                    <tr>\n" +
"                        <td>\n" +
"                            <div class=\"course-content\">\n" +
"                                <table>\n" +
"                                    <tr>\n" +
"                                        <td style=\"width:32px\"><div class=\"interactive-icon col-1\"></div></td>\n" +
"                                        <td><div class=\"content-info-text col ps-0\" data-bind=\"text: $data.ScormsCount\"></div></td>\n" +
"                                    </tr>\n" +
"                                </table>\n" +
"                                <table>\n" +
"                                    <tr>\n" +
"                                        <td style=\"width:32px\"><div class=\"document-icon col-1\"></div></td>\n" +
"                                        <td><div class=\"content-info-text col ps-0\" data-bind=\"text: $data.DocumentsCount\"></div></td>\n" +
"                                    </tr>\n" +
"                                </table>\n" +
"                                <table>\n" +
"                                    <tr>\n" +
"                                        <td style=\"width:32px\"><div class=\"questions-icon col-1\"></div></td>\n" +
"                                        <td> <div class=\"content-info-text col ps-0\" data-bind=\"text: $data.QuestionsCount\"></div></td>\n" +
"                                    </tr>\n" +
"                                </table>\n" +
"                            </div>\n" +
"                        </td>\n" +
"                        <td>\n" +
"                            <div class=\"button-container\">\n" +
"                                <div class=\"container px-0\">\n" +
"                                    <div class=\"align-self-end justify-content-center\">\n" +
"                                        <p class=\"my-0\">\n" +
"                                            <!-- ko ifnot: $data.ActionLink() == \"\" -->\n" +
"\t\t\t                                    <a class = \"btn calvanex-btn\" data-bind=\"attr: {href: ActionLink}\" >");

            
            #line default
            #line hidden
            
            #line 120 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                             __output.Write(Calvanex.I18N.Calvanex.Prepare.PassTheme);

            
            #line default
            #line hidden
            
            #line 120 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                           __output.Write("</a>\n" +
"                                            <!-- /ko -->\n" +
"                                        </p>\n" +
"                                    </div>\n" +
"                                    <div class=\" offset-3\">\n" +
"                                        <!-- ko ifnot: $data.TimeToPass() == \"\" -->\n" +
"                                            <div class=\"time-info \">\n" +
"                                                <div class=\"clock-icon col-1\"></div>\n" +
"                                                <div class=\"time-to-pass col\" data-bind=\"text: TimeToPass\"></div>\n" +
"                                            </div>\n" +
"                                        <!-- /ko -->\n" +
"                                    </div>\n" +
"                                </div>\n" +
"\t\t\t\t\t            ");

            
            #line default
            #line hidden
            
            #line 137 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                if (JALNOTIX.Core.Properties.Settings.Default.EnableUserTracking) { 
            
            #line default
            #line hidden
            
            #line 137 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                                                                
            __output.Write("\n" +
"                                <!-- ko if: $data.StudyTime -->\n" +
"                                <div class=\"study-time-div\">\n" +
"\t\t\t\t\t\t            <div class=\"study-time-container\">\n" +
"\t\t\t\t\t\t\t            <div class=\"clock-icon-green\"></div>\n" +
"\t\t\t\t\t\t\t            <span class=\"study-time\" data-bind=\"text: StudyTime\"></span>\n" +
"\t\t\t\t\t\t            </div>\n" +
"                                </div>\n" +
"\t\t\t\t\t            <!-- /ko -->");

            
            #line default
            #line hidden
            
            #line 149 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                                                          }

            
            #line default
            #line hidden
            
            #line 150 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
                               __output.Write("\n" +
"                            </div>\n" +
"                        </td>\n" +
"                    </tr>\n" +
"                </table>\n" +
"            </div>\n" +
"        </div>\n" +
"    </div>\n" +
"</script>\n");

            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetCompilerFileGenerator", "17.0.0.0")]
        private void __BuildControlTree(ThemeInfoTemplateUserControl __ctrl)
        {
            
            #line 1 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
 
            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\Shared\ThemeInfoTemplate.ascx"
  
    
            
            #line default
            #line hidden
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetCompilerFileGenerator", "17.0.0.0")]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ThemeInfoTemplateUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
