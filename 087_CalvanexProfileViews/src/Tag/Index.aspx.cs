namespace Calvanex.Profile.Views.Tag {
    
    
    /// <summary>
    /// IndexPage
    /// </summary>
    public partial class IndexPage : global::Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Profile.ViewModels.TagIndexViewModel> {

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Throws InvalidCastException when the configured profile is not a DefaultProfile.
                // The property is declared with new, so it hides the inherited Profile member
                // instead of overriding it.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
