/*
 * Resolves, for a node and a list of foreign material links, the catalogue file name that each
 * link's code points to. GetAll returns an empty list when there are no links. Otherwise
 * GenerateSourcePart turns each link into an inline row of code, version-free pattern and version,
 * and the outer query looks each row up among catalogue materials. Each result row is a single
 * string of file name, the #*# marker and the code, which the mapper splits back into a
 * MaterialFileWithCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calvanex.Domain.Catalogue.OrmLite.Content;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Результат работы запроса
    /// Возвращает имя файла, код
    /// </summary>
    public class MaterialFileWithCode
    {
        public string FileName { get; set; }
        public string Code { get; set; }
    }

    /// <summary>
    /// Параметры, которые передаются в запрос
    /// </summary>
    public class MaterialCodesAndNode
    {
        /// <summary>
        /// Node whose turned-on materials are searched first for an exact code match.
        /// </summary>
        public Guid NodeId { get; set; }
        public IList<ForeignLink> Links { get; set; }
    }


    /// <summary>
    /// Репозиторий, позволяющий выполнить запрос с несохраняемой сущностью в качестве
    /// результата
    /// </summary>
    public class DisconnectedMaterialsByCodeRepository : BaseDisconnectedEntityRepository<MaterialFileWithCode>, IReadOnlyDisconnectedEntityRepositoryWithParams<MaterialFileWithCode, MaterialCodesAndNode>
    {
        public DisconnectedMaterialsByCodeRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "")
        {
        }

        public ICollection<MaterialFileWithCode> GetAll(MaterialCodesAndNode parameter)
        {
            if (!parameter.Links.Any())
            {
                return new List<MaterialFileWithCode>();
            }

            // Не доверяем значениям, собираем запрос ручками
            string query = $@"
SELECT (COALESCE(
	 (SELECT MAX(m.filename)
	    FROM ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes amon, ""CalvanexCatalogue"".branches b
	   WHERE amon.concretematerialid = m.id 
	     AND amon.nodeid = '{parameter.NodeId}'
	     AND amon.isturnedon
	     AND m.code = tsource.code
         AND amon.materialuniqueid  = b.uniqueid ),
	    (SELECT MAX(filename)
	       FROM (
	        SELECT m.filename
	  	      FROM ""CalvanexCatalogue"".activematerialsonnodes amon2, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".branches b
	  	     WHERE amon2.concretematerialid = m.id
               AND amon2.materialuniqueid  = b.uniqueid
               AND amon2.isturnedon
	  	       AND m.code LIKE '%'||tsource.codelike||'%'
	  	       AND m.""version"" > tsource.""version""
	  	     ORDER BY m.""version""
	  	     LIMIT 1
                ) t
	    ),
        '{"empty"}'
      ) || '{"#*#"}' ||
  tsource.code)
FROM (
{GenerateSourcePart(parameter.Links)}
) as tsource
"; 
            // properties[0] is the file name part and properties[1] the code; the marker empty is
            // turned back into String.Empty.
            return base.GetAll(query, properties => new MaterialFileWithCode
                    {
                        FileName = properties[0] == "empty" ? String.Empty : properties[0],
                        Code = properties[1]
                    })
                .ToList();
        }

        /// <summary>
        /// Emits one constant SELECT per link joined by UNION ALL, so two links give SELECT, UNION
        /// ALL, SELECT, with nothing after the last row.
        /// </summary>
        private string GenerateSourcePart(IList<ForeignLink> codes)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < codes.Count(); i++)
            {
                var code = codes[i].Link;
                // If the link contains a slash, only the text between the first and second slash
                // is kept; "a/CODE/b" gives "CODE". Without a second slash the link is kept as is.
                var slash = code.IndexOf('/');
                if (slash >= 0)
                {
                    var secondNumber = code.IndexOf('/', slash + 1);
                    if (secondNumber >= 0)
                    {
                        code = code.Substring(slash + 1, secondNumber - slash - 1);
                    }
                }

                int version;
                string codeLike;

                // A SCORM code must match ScormCodeRegex or an exception is thrown; the matched
                // text becomes the LIKE pattern, and the version is derived from the code and that
                // match.
                if (codes[i].Type == LinkType.Scorm)
                {
                    // выполняем поиск версии курса по аналогии с обычным соответствием кода
                    // SCORM_TrainingWithoutChildrenMy_v3/ - это код объекта, убираем слэш на конце и функция возвращает версию
                    var match = MaterialVersionService.ScormCodeRegex.Match(code);
                    if (!match.Success)
                    {
                        throw new Exception();
                    }

                    version = MaterialVersionService.GetCourseVersionOrDefault(code, match.Value);
                    codeLike = match.Value;
                }
                else
                {
                    // для курсов выполняем аналогичный запрос
                    version = MaterialVersionService.GetTrainingVersionOrDefault(code);
                    // Other link types use the code stripped of its version as the pattern.
                    codeLike = MaterialVersionService.GetTrainingWithoutVersion(code);
                }


                // Single quotes are doubled so code and pattern stay inside their SQL literals; a
                // null codeLike is written as an empty literal, and the version is inserted as a
                // bare integer.
                builder.AppendLine($"SELECT '{code.Replace("'", "''")}' as code, '{codeLike?.Replace("'", "''")}' as codelike, {version} as \"version\"");
                if (i < codes.Count() - 1)
                {
                    builder.AppendLine("UNION ALL");
                }
            }
            return builder.ToString();
        }
    }
}
