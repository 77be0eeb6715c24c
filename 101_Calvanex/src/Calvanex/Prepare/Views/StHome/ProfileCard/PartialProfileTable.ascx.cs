/*
 * Renders one list of profile cards twice, once in a desktop container with the ProfileCard
 * partial and once in a mobile container, which starts with d-none, with ProfileCard_m. Each row
 * model is passed unchanged to its partial, so both layouts show the same cards in the same order.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Prepare.Views.StHome.ProfileCard {
    public class PartialProfileTableUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.StHome.ProfileCard.ProfileTableViewModel> {
        
        #region Initialization
        
        public PartialProfileTableUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StHome/ProfileCard/PartialProfileTable.ascx";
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
                // The cast throws InvalidCastException if the context's profile object is not a
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #endregion
        
        #region Rendering
        
        /// <summary>
        /// Both loops enumerate ProfileCardList. An empty list gives two empty containers, and a
        /// null list throws as soon as the first loop starts.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            writer.Write("<div class=\"show-desktop\">\n");
            foreach (Calvanex.Domain.Exam.NHibernate.Profiles.ProfileTableRowModel card in this.Model.ProfileCardList) {
                this.Html.RenderPartial("ProfileCard/ProfileCard", card);
            }
            // One write closes the desktop div and opens the mobile one, so the two containers
            // stay siblings.
            writer.Write("</div>\n\n<div class=\"show-mobile d-none\">\n");
            foreach (Calvanex.Domain.Exam.NHibernate.Profiles.ProfileTableRowModel card in this.Model.ProfileCardList) {
                this.Html.RenderPartial("ProfileCard/ProfileCard_m", card);
            }
            writer.Write("</div>");
        }
        #pragma warning disable 1591
        #endregion
    }
}
#pragma warning restore 1591
