namespace Calvanex.UI.LearningCenter.Helpers
{
    public enum LockingPolicy
    {
        NoLocking = 0, // No lock of any kind
        NoTickets = 1, // Rooms with ticketing scheduled at meeting are prohibited
        NoTicketsAndScorms = 2, // Rooms with ticketing or SCORM courses are prohibited
        NoQuestions = 3, // Rooms with ticketing, SCORMs or rooms with questions are prohibited
    }
}
