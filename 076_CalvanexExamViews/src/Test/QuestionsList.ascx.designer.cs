namespace Calvanex.Exam.Views.Test
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;

    using Calvanex.Core.Mvc;
    using Calvanex.Domain.Exam.Entities.Pseudo;
    using Calvanex.Exam.ViewModels;
    using Calvanex.I18N;


    /// <summary>
    /// Provides a strongly typed base for user controls that support compiled content files.
    /// </summary>
    /// <seealso cref="Calvanex.Core.Mvc.CalvanexViewUserControl{TModel}"/>
    public partial class QuestionsListUserControl : global::Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.QuestionsListViewModel>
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
                return QuestionsListUserControl.__autoHandlers;
            }
            set
            {
                QuestionsListUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            
            #line 2 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Test/QuestionsList.ascx"
            __output.Write("<div class=\"questions\">\n<span style=\"float: left; margin-right: 6px;\">");
            
            #line default
            #line hidden
            
            #line 3 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Test/QuestionsList.ascx"
            __output.Write(global::Calvanex.I18N.Calvanex.Exam.Questions);
            
            #line default
            #line hidden
            __output.Write("</span>\n\n");
            
            #line 5 "/var/lib/jenkins/workspace/ElnolinIntegration/Exam/Source/Calvanex.Exam.Views//Test/QuestionsList.ascx"
 foreach (TicketInfoTask task in base.Model.Tasks)
{
    // При запросе конкретного вопроса переключается выбранный в навигации
    string linkClass = string.Empty;
    if (task.QuestionId == base.Model.CurrentQuestionId)
    {
        linkClass = "active";
    }
    // Если есть ответ на вопрос
    else if (task.IsComplete)
    {
        linkClass = "done";
    }

    if (base.Model.NavigationAllowed)
    {
        __output.Write(Html.ActionLink(task.Number.ToString(), "RenderView", new { taskId = task.TaskId, attemptId = base.Model.AttemptId }, new { @class = string.Join(" ", "navigation-link", linkClass) }));
        __output.Write("\n        ");
    }
    else
    {
        __output.Write("<a class=\"");
        __output.Write(linkClass);
        __output.Write("\" href=\"#\">");
        __output.Write(task.Number);
        __output.Write("</a>\n        ");
    }
}

            
            #line default
            #line hidden
            __output.Write("</div>\t\n\t\n");
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Exam.Views.Test.QuestionsListUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(QuestionsListUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        static object @__stringResource;
        
        private static bool @__initialized;
        
        /// <summary>
        /// QuestionsListUserControl Constructor
        /// </summary>
        public QuestionsListUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Test/QuestionsList.ascx";
            if ((global::Calvanex.Exam.Views.Test.QuestionsListUserControl.@__initialized == false))
            {
                global::Calvanex.Exam.Views.Test.QuestionsListUserControl.@__initialized = true;
            }
        }
    }
}
