namespace Calvanex.UI.Helpers
{
    /// <summary>
    /// An extra button of a table's edit dialog: its text and the script function run on click,
    /// rendered into DialogButtons' customButtons list.
    /// </summary>
    public class CustomDialogButton
    {
        public string Text { get; set; }

        public string OnClick { get; set; }

        public override string ToString()
        {
            return "{ text:'" + Text + "', click: " + (string.IsNullOrEmpty(OnClick) ? "null" : OnClick) + " }";
        }
    }
}
