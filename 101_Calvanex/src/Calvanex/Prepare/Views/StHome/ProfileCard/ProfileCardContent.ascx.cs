/*
 * Renders the contents of an expanded profile card. Each entry of the model's Items list is
 * rendered through a desktop partial and again through a mobile partial, each inside its own
 * container. When the list is empty, each layout renders one placeholder partial instead.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Prepare.Views.StHome.ProfileCard {
    public class ProfileCardContentUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.StHome.ProfileCard.ProfileCardContentViewModel> {
        
        #region Initialization
        
        public ProfileCardContentUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StHome/ProfileCard/ProfileCardContent.ascx";
        }
        
        #endregion
        
        #region Properties
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #endregion
        
        #region Rendering
        
        /// <summary>
        /// Both layouts share this method, so the empty-list rule is the same for each. Items must
        /// not be null, because Count is read before any other check.
        /// </summary>
        private void RenderItems(string itemView, string emptyView) {
            if (this.Model.Items.Count > 0) {
                foreach (Calvanex.Prepare.ViewModels.StHome.ProfileCard.ProfileCardItemViewModel item in this.Model.Items) {
                    this.Html.RenderPartial(itemView, item);
                }
            } else {
                // No model is passed, so the placeholder partial gets this control's view data by
                // the framework's default.
                this.Html.RenderPartial(emptyView);
            }
        }
        
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            writer.Write("<div class=\"show-desktop\">\n");
            RenderItems("ProfileCard/ProfileCardItem", "ProfileCard/ProfileEmptyCardItem");
            writer.Write("</div>\n\n<div class=\"show-mobile d-none\">\n");
            RenderItems("ProfileCard/ProfileCardItem_m", "ProfileCard/ProfileEmptyCardItem_m");
            writer.Write("</div>");
        }
        #pragma warning disable 1591
        #endregion
    }
}
#pragma warning restore 1591
