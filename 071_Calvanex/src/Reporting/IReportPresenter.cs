using System.Web.Mvc;

namespace Calvanex.Reporting
{
    /// <summary>
    /// Defines a presenter of report
    /// </summary>
    public interface IReportPresenter
    {
        /// <summary>
        /// Renders an object
        /// </summary>
        /// <param name="writer">Rendering result writer</param>
        void Render<TModel>( HtmlHelper<TModel> writer );
    }
}
