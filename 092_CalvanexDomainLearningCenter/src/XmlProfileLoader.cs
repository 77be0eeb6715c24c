using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.LearningCenter.Repositories;

namespace Calvanex.Domain.LearningCenter {
	public class XmlProfileLoader : IProfileLoader {
		private readonly IRepository<Profile, int> _profileRepo;
		private readonly IDisconnectedProfileNamesRepository _disconnectedProfileNamesRepo;
		private readonly IRepository<ProfileCourse, int> _profileCourseRepo;

		/// <summary>
		/// Используется при подгрузке профиля из фалов
		/// </summary>
		public XmlProfileLoader(IRepository<Profile, int> profileRepo, IRepository<ProfileCourse, int> profileCourseRepo,
			IDisconnectedProfileNamesRepository disconnectedProfileNamesRepo) =>
				(_profileRepo, _profileCourseRepo, _disconnectedProfileNamesRepo) = (profileRepo, profileCourseRepo, disconnectedProfileNamesRepo);

		public XmlProfileLoader(IRepositoryFactory repositoryFactory, INativeDbConnection nativeDbConnection) {
			_profileRepo = repositoryFactory.CreateFor<Profile, int>();
			_profileCourseRepo = repositoryFactory.CreateFor<ProfileCourse, int>();
			_disconnectedProfileNamesRepo = new DisconnectedProfileNamesRepository(nativeDbConnection);
		}

		public (IEnumerable<Profile> Profiles, IEnumerable<ProfileCourse> ProfileCourses,
			IEnumerable<string> IgnoredAsNotContentCourses, IEnumerable<string> IgnoredAsProfileAlreadyExists) 
				Load(IEnumerable<string> profileNames = null) {
			var result_Profiles = new List<Profile>();      // Добавленные профили
			var result_ProfileCourses = new List<ProfileCourse>(); // добавленные связи профилей с материалами
			var result_IgnoredAsNotContentCourses = new List<string>();     // игнорированные профили, так как ссылаются на материалы без контента
			var result_IgnoredAsProfileAlreadyExists = new List<string>();  // игнорированные профили, так как профиль с таким именем уже существует

			// 1. получим данные из файла
			var profileXmlList = ReadPListFile();

			// 1.1. применим фильтр (подгрузка только по списку имен)
			if (profileNames != null) {
				// This filter is an exact, case-sensitive match on the raw XML name, while the
				// existence check below ignores case and surrounding spaces.
				profileXmlList = profileXmlList.Where(x => profileNames.Contains(x.Name)).ToList();
			}

			// 2. если нет профилей для сравнений, вываливаем процесс
			if (profileXmlList.Count == 0) {    // список пуст, - нечего проверять
				return (result_Profiles, result_ProfileCourses, result_IgnoredAsNotContentCourses, result_IgnoredAsProfileAlreadyExists);
			}

			// 2. определим какие профили из списка уже присутствуют в БД, - такие профили игнорируются
			var freeProfileNamesLowerCased = _disconnectedProfileNamesRepo.GetProfilesNotExistsByFilter(profileXmlList.Select(p => p.Name))
				.Select(p => p.TrimToLower()).ToHashSet();     // профили, отсутствующие в БД, значения для сравнения без учета регистра 

			// 3. получим список курсов в базе 
			var materialsCodesMap = GetMaterials();

			// 4. мапинг XML - RAW профилей на базовую структуру профилей 
			foreach (var profileXml in profileXmlList) {
				// 4.1. пропустим имя профиля, если оно уже существует в БД
				if (!freeProfileNamesLowerCased.Contains( profileXml.Name.TrimToLower() )) {
					// A name missing from the set already has a profile in the database, so
					// this entry is skipped.
					result_IgnoredAsProfileAlreadyExists.Add(profileXml.Name);
					continue;
				}

				// 4.2. получим доступные курсы обучения профиля, зная ID материала данного курса
				var existingMaterialsCodes = GetAvalibleMaterialsCodes(profileXml.CourseCodes, materialsCodesMap);

				// 4.3. Если нет связи профиля с курсами обучения, то не подгружаем такой профиль
				if (existingMaterialsCodes.Count == 0) {
					result_IgnoredAsNotContentCourses.Add(profileXml.Name);
					continue;
				}

				// 4.4. добавляем профиль
				var newProfile = new Profile {
					Name = profileXml.Name.Trim(),
					Periodicity = profileXml.Periodicity,
					ExamEarlyAccessInDays = profileXml.ExamEarlyAccessInDays,
					ExamArea = JsonSerializer.SerializeToString( profileXml.ExamAreas ),
					IsSaveToProtocol = true
				};
				// The profile is saved before the links are built, so each ProfileCourse refers to
				// a profile that has already been persisted.
				_profileRepo.Save(newProfile);
				result_Profiles.Add(newProfile);
				freeProfileNamesLowerCased.Remove(profileXml.Name.TrimToLower());

				// 4.4. bind профиля с материалом обучения
				foreach (var ec in existingMaterialsCodes.Keys) {
					result_ProfileCourses.Add( new ProfileCourse {
						Profile = newProfile,
						MaterialId = materialsCodesMap[ec].MaterialId
					} );
				}
			}
			// 5. свяжем курсы (материалы обучения)
			foreach(var profileCourse in result_ProfileCourses) {
				_profileCourseRepo.Save(profileCourse);
			}
			return (result_Profiles, result_ProfileCourses, result_IgnoredAsNotContentCourses, result_IgnoredAsProfileAlreadyExists);
		}

		/// <summary>
		/// Вернуть доступные материалы по их кодам.
		/// Материалы уникальны по своим
		/// CODE.
		/// </summary>
		public static IDictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material> GetAvalibleMaterialsCodes(IEnumerable<string> materialsCodes) {
			var materialsMap = GetMaterials();
			return GetAvalibleMaterialsCodes(materialsCodes, materialsMap);
		}

		/// <summary>
		/// Имеет ли обозначение версии.
		/// </summary>
		public static bool IsHasVersion(string code) {
			return _codeRegex.Match(code).Success;
		}

		/// <summary>
		/// Вернуть доступные материалы из полученного мапа.
		/// Материалы в мапе уникальны по своим CODE.
		/// Метод необходим для небольшой оптимизации.
		/// Можено загрузить уже собранный мап.
		/// </summary>
		private static IDictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material> GetAvalibleMaterialsCodes(
				IEnumerable<string> materialsCodes,
				IDictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material> materialsMap) {
			var result = new Dictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material>();
			// Duplicate codes, or versions of the same code, collapse into one key. Codes with no
			// matching material are dropped silently.
			foreach (var materialCode in materialsCodes) {
				var materialCodeWithoutVersion = GetMaterialCodeWithoutVersion(materialCode);

				if (materialsMap.ContainsKey(materialCodeWithoutVersion)) {
					result.TryAdd(materialCodeWithoutVersion, materialsMap[materialCodeWithoutVersion]);
				}
			}

			return result;
		}

		/// <summary>
		/// Получить код без версии. Если версии нет, то возвращает полученный код.
		/// </summary>
		private static string GetMaterialCodeWithoutVersion(string code) {
			// The regex needs letters, underscores or spaces, then optional digits, then a dot and
			// digits. "Abc12.3" becomes "Abc12", while "Abc12" and "12.3" are returned unchanged.
			var versionCodeMatch = _codeRegex.Match(code);
			return versionCodeMatch.Success
				? versionCodeMatch.Result("$1")
				: code;
		}

		/// <summary>
		/// Читает XML файл со списком профилей, в случае отсутствия файла возвращает пустой список
		/// </summary>
		private IList<ProfileXmlEntry> ReadPListFile() {
			// A missing list file yields an empty list, and Load then returns four empty results.
			return System.IO.File.Exists(CalvanexPaths.Default.ProfileListFile) 
				? new XmlProfileListProvider(CalvanexPaths.Default.ProfileListFile).GetProfiles().ToList()
				: new System.Collections.Generic.List<ProfileXmlEntry>();
		}

		/// <summary>
		/// Мап материалов обучения (курсов обучения).
		/// Ключем выступает code. Так как в данный момент
		/// имеется несколько версий курса, код приобрел
		/// свойства уникальности.
		/// </summary>
		private static IDictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material> GetMaterials() {
			Dictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material> materialMap = new Dictionary<string, Calvanex.Domain.Catalogue.OrmLite.Schema.Material>();
			// Сохраняем именно курсы, которые не имеют версию, так как
			// имя профиля содержи уже в себе версию.
			using (IDbConnection db = new PostgreSqlConnectionFactoryFactory().Create().CreateDbConnection()) {
				db.Open();
				// The substring pattern is the same one used in _codeRegex, so the keys built here
				// match the codes that GetMaterialCodeWithoutVersion strips. Rows with a null or
				// blank code are excluded.
				List<Calvanex.Domain.Catalogue.OrmLite.Schema.Material> materials = db.Query<Calvanex.Domain.Catalogue.OrmLite.Schema.Material>(@"
SELECT DISTINCT t.materialid, t.version, t.name, t.code
FROM
(
	SELECT m.materialid, t.version, m.name,
	CASE WHEN substring(m.code, '^([a-zA-ZА-Яа-я_\s]+\d*)\.\d+$') IS NULL THEN m.code ELSE substring(m.code, '^([a-zA-ZА-Яа-я_\s]+\d*)\.\d+$') END AS code
	FROM Materials m
	JOIN (
		SELECT t.materialid, MAX(t.""version"") AS version
		FROM (
			SELECT m.materialid, m.version
			FROM Materials m
		) t
	    GROUP BY t.materialid
	) t ON m.materialid = t.materialid
	WHERE m.code IS NOT NULL AND TRIM(m.code) <> ''
) t
ORDER BY t.version DESC NULLS LAST
").Select(e => new Calvanex.Domain.Catalogue.OrmLite.Schema.Material {
	Code = e.Code,
	Name = e.Name,
	MaterialId = e.MaterialId,
	Version = e.Version
}).ToList();

				db.Close();

				foreach (var mat in materials) {
					// When several rows reduce to the same code, the row with the highest version wins.
					materialMap.TryAdd(mat.Code, new Calvanex.Domain.Catalogue.OrmLite.Schema.Material() {
						MaterialId = mat.MaterialId,
						Code = mat.Code,
						Name = mat.Name,
						Version = mat.Version
					});
				}
			}
			return materialMap;
		}

		private static readonly Regex _codeRegex = new Regex(@"^([a-zA-ZА-Яа-я_\s]+\d*)\.\d+$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
	}
}
