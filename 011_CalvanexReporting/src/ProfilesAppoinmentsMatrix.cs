/*
 * Pairs the text of a matrix cell with the number of the style to apply to it.
 */
namespace Calvanex.Reporting
{
    public class ProfilesAppoinmentsMatrix
    {
        public ProfilesAppoinmentsMatrix(int numberStyleCell, string text)
        {
            NumberStyleCell = numberStyleCell;
            Text = text;
        }

        public int NumberStyleCell { get; set; }

        public string Text { get; set; }
    }
}
