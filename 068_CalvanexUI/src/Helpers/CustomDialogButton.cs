namespace Calvanex.UI.Helpers
{
    /// <summary>
    /// An extra dialog button of DialogButtons: its text, and OnClick as raw JavaScript (a function).
    /// </summary>
    public class CustomDialogButton
    {
        public string Text { get; set; }
        public string OnClick { get; set; }

        public override string ToString()
        {
            return "{ text:'" + Text + "', click: " + OnClick + " }";
        }
    }
}
