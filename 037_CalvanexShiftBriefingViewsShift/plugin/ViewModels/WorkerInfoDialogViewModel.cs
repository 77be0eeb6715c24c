namespace Calvanex.ShiftBriefing.ViewModels
{
    /// <summary>
    /// The worker shown in Shift/WorkerInfoDialog.
    /// </summary>
    public class WorkerInfoDialogViewModel
    {
        public int BirthYear { get; set; }

        public string Number { get; set; }

        public string PrimaryProfession { get; set; }

        public string SubdivisionName { get; set; }
    }
}
