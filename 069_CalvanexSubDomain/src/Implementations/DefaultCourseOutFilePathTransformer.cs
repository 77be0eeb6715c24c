/*
 * Builds an output file path for a course, keeping the same directory and extension. The file name
 * is transliterated character by character and suffixed with today's local date. Throws
 * InvalidDataException when the path has no directory part.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static System.IO.Path;

namespace Calvanex.Sub.Domain.Implementations
{
    public class DefaultCourseOutFilePathTransformer : ICourseOutFilePathTransformer
    {
        /// <summary>
        /// Keys are single uppercase Cyrillic letters plus underscore and space; lowercase and
        /// other characters pass through unchanged. Underscores are doubled and spaces dropped.
        /// Some letters share a result, such as И and Ы, so the mapping is not reversible.
        /// </summary>
        private readonly IDictionary<string, string> _substitutions = new Dictionary<string, string>
        {
            { "А", "A_" },
            { "Б", "B_" },
            { "В", "V_" },
            { "Г", "G_" },
            { "Д", "D_" },
            { "Е", "E_" },
            { "Ж", "J_" },
            { "З", "Z_" },
            { "И", "I_" },
            { "Й", "Y_" },
            { "К", "K_" },
            { "Л", "L_" },
            { "М", "M_" },
            { "Н", "N_" },
            { "О", "O_" },
            { "П", "P_" },
            { "Р", "R_" },
            { "С", "S_" },
            { "Т", "T_" },
            { "У", "U_" },
            { "Ф", "F_" },
            { "Х", "H_" },
            { "Ц", "C_" },
            { "Ч", "CH_" },
            { "Ш", "SH_" },
            { "Щ", "SCH_" },
            { "Ъ", "_" },
            { "Ы", "I_" },
            { "Ь", "_" },
            { "Э", "E_" },
            { "Ю", "YU_" },
            { "Я", "YA_" },
            { "_", "__" },
            { " ", "" }
        };

        public string Transform(string coursePath)
        {
            var date = System.DateTime.Today.ToString("dd.MM.yyyy");
            var outputDirectory = GetDirectoryName(coursePath);
            
            if (string.IsNullOrWhiteSpace(outputDirectory)) 
                throw new InvalidDataException("coursePath: [" + coursePath + "]");
            
            var coursePathExtension = GetExtension(coursePath);
            var courseFilename = string.Concat(GetFileNameWithoutExtension(coursePath).Select(Substitute));

            // Example: /out/ОТ_1.ecp gives /out/O_T___1_dd.MM.yyyy.ecp, with today's date in that
            // format.
            return Combine(outputDirectory, courseFilename + "_" + date + coursePathExtension);
        }
        private string Substitute(char c)
        {
            return _substitutions.TryGetValue(c.ToString(), out var s) 
                ? s 
                : c.ToString();
        }
    }
}
