using Calvanex.Prepare.ViewModels.Content;

namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The mobile app page of a course: the course and the QR codes that load it (or its training)
    /// into the app.
    /// </summary>
    public class ContentShowMobileAppViewModel : MobileAppViewModel, IRefererViewModel
    {
        public int ProfileId { get; set; }

        public string Referer { get; set; }

        public int CourseId { get; set; }

        public string CourseCode { get; set; }

        public string CourseFullName { get; set; }

        public string QRcodeCourse { get; set; }

        public string QRcodeTraining { get; set; }

        public string QRcodeAccessText { get; set; }
    }
}
