namespace Calvanex.CoursesManager.Views.SubscriptionPage {
    
    
    public partial class CatalogueSubscriptionTemplatesUserControl {
    }
}
