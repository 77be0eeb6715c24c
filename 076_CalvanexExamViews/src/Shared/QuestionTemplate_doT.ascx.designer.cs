namespace Calvanex.Exam.Views.Shared
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;

    using Calvanex.Core.Mvc;


    /// <summary>
    /// Provides a base for user controls that support compiled content files.
    /// </summary>
    /// <seealso cref="System.Web.Mvc.ViewUserControl"/>
    public partial class QuestionTemplate_doTUserControl : global::System.Web.Mvc.ViewUserControl
    {
        /// <summary>
        /// Gets the <see cref="global::System.Web.HttpApplication"/> instance for the current Web request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="global::System.Web.Profile.DefaultProfile"/> object for the current Web request.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private static int __autoHandlers;
        
        /// <summary>
        /// Gets or sets a value indicating whether the logic in the Page_Load and Page_DataBind methods are automatically wired up to page events.
        /// </summary>
        /// <returns>
        /// true if the events should be automatically wired up; otherwise, false. The default is true.
        /// </returns>
        [global::System.Obsolete("The recommended alternative is to use strongly typed pages with the @ Control directive's 'AutoEventWireup' attribute (for example, AutoEventWireup=\"true\" or AutoEventWireup=\"false\"). Automatic detection of Page_Load and Page_DataBind methods is built-in when the 'AutoEventWireup' attribute exists in the @ Page or @ Control directive. For more information, see http://go.microsoft.com/fwlink/?LinkId=309745.")]
        protected override int AutoHandlers
        {
            get
            {
                return QuestionTemplate_doTUserControl.__autoHandlers;
            }
            set
            {
                QuestionTemplate_doTUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Exam.Views.Shared.QuestionTemplate_doTUserControl __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Shared/QuestionTemplate_doT.ascx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<script id=\"question-template\" type=\"text/html\">\n\t    {{=it.$data.Question()}}\n" +
                        "    <div style=\"width: 300px; margin: 0 8px 0 auto;\">\n        {{? it.$data.QuestionMainI" +
                        "mg}}\n            {{=it.$data.QuestionMainImg()}}\n        {{?}}\n    </div>\n</script>"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(QuestionTemplate_doTUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        static object @__stringResource;
        
        private static bool @__initialized;
        
        /// <summary>
        /// QuestionTemplate_doTUserControl Constructor
        /// </summary>
        public QuestionTemplate_doTUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/QuestionTemplate_doT.ascx";
            if ((global::Calvanex.Exam.Views.Shared.QuestionTemplate_doTUserControl.@__initialized == false))
            {
                global::Calvanex.Exam.Views.Shared.QuestionTemplate_doTUserControl.@__initialized = true;
            }
        }
    }
}
