using System;

namespace Calvanex.Splash.ViewModels
{
    /// <summary>
    /// The start page: the briefing terminal's splash (Splash/Index) and the cluster's start page (Splash/ClusterIndex).
    /// </summary>
    public class SplashViewModel
    {
        public string SettingsUrl { get; set; }

        public bool NotShowPreshiftBriefing { get; set; }

        public string PreshiftBriefingUrl { get; set; }

        public string PersonalBriefingUrl { get; set; }

        public bool WithQrCode { get; set; }

        public string BindingKey { get; set; }

        public bool AllowGroupExam { get; set; }

        public string SelfControlUrl { get; set; }

        public string ScheduleBrifingUrl { get; set; }

        public string ScheduleFamiliarizationUrl { get; set; }

        public bool EnableCalvanexOKSBriefingIntegration { get; set; }

        public string CalvanexOKSBriefingIntegrationUri { get; set; }

        public string CalvanexOKSBriefingIntegrationButtonText { get; set; }

        public bool DontShowTrafficLight { get; set; }

        public string DistributionId { get; set; }

        public string DistributionOwner { get; set; }

        public string ErrorMessage { get; set; }

        public bool AppliesToWholeSystem { get; set; }

        public bool HideChangeNodeButton { get; set; }

        public bool HideSystemManagementButton { get; set; }

        /// <summary>
        /// The cluster's nodes as a JavaScript (JSON) array, written into the page as it stands.
        /// </summary>
        public string Nodes { get; set; }

        /// <summary>
        /// The selected node as a JavaScript (JSON) object, written into the page as it stands.
        /// </summary>
        public string SelectedNode { get; set; }

        public Guid DefaultNodeId { get; set; }

        public string DefaultNodeAlternativeName { get; set; }
    }
}
