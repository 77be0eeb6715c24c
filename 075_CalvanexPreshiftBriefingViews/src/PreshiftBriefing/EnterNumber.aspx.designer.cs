namespace Calvanex.PreshiftBriefing.Views.PreshiftBriefing {
    
    
    public partial class EnterNumberPage {
        
    }
}
