/*
 * Carries the worker login index page's state: session, subdivision and worker ids, a number, the
 * target screen, the login rules and subdivision limit, and four sequences of logins, workers,
 * selection info and passed workers' photo cards.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.UI.Mvc;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The session's workers that AuthUser/Index offers, with those logged in or passed.
    /// </summary>
    public class AuthUserIndexViewModel
    {
        public SplashscreenButtons Destination { get; set; }

        public int SessionId { get; set; }

        public int SubdivisionId { get; set; }

        public int WorkerId { get; set; }

        public string Number { get; set; }

        public bool AllowMultipleUsers { get; set; }

        public bool SingleSubdivisonLogin { get; set; }

        public bool DisallowExit { get; set; }

        public int SubdivisionLimitation { get; set; }

        /// <summary>
        /// These collections are plain auto-properties that stay null until set, so views must
        /// allow for null as well as empty.
        /// </summary>
        public IEnumerable<LoginResult> Logins { get; set; }

        public IEnumerable<Worker> Workers { get; set; }

        public IEnumerable<SelectWorkerInfo> SelectWorkersInfo { get; set; }

        public IEnumerable<WorkerPhotoCardInfo> PassedWorkers { get; set; }
    }
}
