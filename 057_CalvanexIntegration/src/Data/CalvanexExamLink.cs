/*
 * Exam link data: a title, URL, web method and state. ToString returns only the Title.
 */
namespace Calvanex.Integration.Data
{
    public class CalvanexExamLink
    {
        public string Title { get; set; }

        public string Url { get; set; }

        public string WebMethod { get; set; }

        public CalvanexExamState State { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
