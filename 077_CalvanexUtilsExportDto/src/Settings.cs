/*
 * Exam settings: question navigation, answer shuffling, an optional time limit and a time mode
 * string; used per attempt and as CommonData defaults.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Settings
    {

        public bool AllowNavigateQuestions { get; set; }

        public bool ShuffleAnswers { get; set; }
        
        /// <summary>
        /// Nullable, so "no limit" stays distinct from a limit of zero.
        /// </summary>
        public int? TimeLimit { get; set; }

        public string TimeMode { get; set; }
    }
}
