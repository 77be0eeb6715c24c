using System.Web.UI;

namespace Calvanex.Results.Views.Results
{
    public partial class IndexPage
    {
        /// <summary>
        /// The Calvanex_Register_Content part of Results/Index, whose markup is not in the checkout:
        /// it writes nothing.
        /// </summary>
        private void __Render__bctrl_4(HtmlTextWriter __output, Control parameterContainer)
        {
        }
    }
}
