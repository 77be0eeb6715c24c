namespace Calvanex.Exam.Views.Test
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;

    using Calvanex.Core.Mvc;
    using Calvanex.Domain.Exam.Entities.Pseudo;
    using Calvanex.Exam.ViewModels;
    using Calvanex.I18N;


    /// <summary>
    /// Provides a strongly typed base for user controls that support compiled content files.
    /// </summary>
    /// <seealso cref="Calvanex.Core.Mvc.CalvanexViewUserControl{TModel}"/>
    public partial class QuestionsListUserControl : CalvanexViewUserControl<QuestionsListViewModel>
    {
    }
}
