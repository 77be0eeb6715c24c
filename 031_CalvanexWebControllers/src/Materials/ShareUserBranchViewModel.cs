/*
 * Holds the controller name for a sharing view; the name can be set only through the constructor.
 */
namespace Calvanex.Web.Controllers.Materials
{
    public class ShareUserBranchViewModel
    {
        public ShareUserBranchViewModel(string controller)
        {
            Controller = controller;
        }

        public string Controller { get; private set; }
    }
}
