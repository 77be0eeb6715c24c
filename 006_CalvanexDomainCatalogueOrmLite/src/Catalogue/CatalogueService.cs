/*
 * Keeps one process-wide copy of the catalogue tree, together with a map from course code to its
 * latest version, image and branch. The tree is read from a JSON file in the platform data folder
 * whose name is stored in the database or passed in. Init loads once, Update forces a reparse, and
 * UpdateMaterialsAvailability recalculates the cached tree in place with fresh download dates.
 * Each load walks the tree under _lock and sets counts, enabled flags, formatted sizes and dates,
 * and rebuilds the code map. GetCatalogue and GetLastVersionAndIconMaterialByCodeDictionary throw
 * until a load has been attempted.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Предоставляет доступ к каталогу.
    /// </summary>
    public static class CatalogueService
    {
        /// <summary>
        /// Возвращает данные в виде структуры каталога, кэшируя их.
        /// </summary>
        public static CatalogueElement GetCatalogue(bool needUpdateMaterialsAvailability = false)
        {
            if (!_inited)
            {
                throw new Exception("Get before init");
            }
            // The refresh runs before this lock is taken and takes the lock itself inside Init.
            // The returned tree is the shared instance that such a refresh changes in place.
            if (needUpdateMaterialsAvailability)
            {
                UpdateMaterialsAvailability();
            }
            lock (_lock)
            {
                return _catalogeElement;
            }
        }

        /// <summary>
        /// Возвращает тест-материалы с названиями и версиями.
        /// </summary>
        public static Dictionary<string, (int Version, string Name)> GetCatalogueMaterialByDictionary()
        {
            // Unlike the other getters, this one does not check _inited; with no tree loaded it
            // returns an empty dictionary.
            var result = new Dictionary<string, (int, string)>();
            if (_catalogeElement == null)
            {
                return result;
            }
            foreach (var m in GetCatalogueNodes(_catalogeElement)
                        .Where(n => n.Materials != null && n.Materials.Count > 0)
                        .SelectMany(n => n.Materials))
            {
                var (codeWithoutVersion, version) = GetCodeAndVersion(m.CourseNumber);
                // TryAdd keeps the first material met for a code, not the highest version. If
                // ABC123.1 is met before ABC123.2, the entry stays at version 1 with the first
                // material's name.
                result.TryAdd(codeWithoutVersion, (version, m.CourseName));
            }
            return result;
        }

        /// <summary>
        /// Возвращает по коду материала последнюю версию курса и иконку
        /// </summary>
        /// <returns>Словарь вида ключ - код курса, значение - (иконка, курс, версия)</returns>
        public static Dictionary<string, (string, string, int)> GetLastVersionAndIconMaterialByCodeDictionary()
        {
            if (!_inited)
            {
                throw new Exception("Get before init");
            }
            lock (_lock)
            {
                // Each load assigns a new dictionary instead of clearing this one, so a reference
                // handed out earlier keeps its old contents.
                return _lastVersionAndIconMaterialByCodeDictionary;
            }
        }

        /// <summary>
        /// Получить код курса и его номер
        /// </summary>
        /// <param name="courseNumber">Полный код курса</param>
        /// <returns>Код курса без номера версии и номер версии</returns>
        public static (string, int) GetCodeAndVersion(string courseNumber)
        {
            // With a dot, only the last dot splits: "ABC123.2" gives ("ABC123", 2) and "A.B.3"
            // gives ("A.B", 3). A non-numeric ending such as "ABC.x" makes int.Parse throw, and a
            // null argument throws at IndexOf.
            if (courseNumber.IndexOf('.') > -1)
            {
                //Код состоит из названия и
                return (Path.GetFileNameWithoutExtension(courseNumber), int.Parse(Path.GetExtension(courseNumber).TrimStart('.')));
            }
            else
            {
                // Without a dot, the code is leading letters, underscores or spaces followed by
                // three digits. Whatever is left is the version: "ABC1232" gives ("ABC123", 2). No
                // match gives ("", 0). A bare "ABC123" leaves an empty string and gives version
                // 0.
                var codePart = _codeRegex.Match(courseNumber).Value;
                var versionPart = 0;
                // Replace removes every occurrence of the matched code, not only the prefix. A
                // non-digit remainder, as in "ABC123x", makes int.Parse throw.
                if (!string.IsNullOrWhiteSpace(codePart) && courseNumber.Replace(codePart, string.Empty).Length > 0)
                { versionPart = int.Parse(courseNumber.Replace(codePart, string.Empty)); }
                return (codePart, versionPart);
            }
        }

        /// <summary>
        /// Информация о файле с каталогом
        /// </summary>
        /// <returns>Файл с каталогом</returns>
        public static CatalogueFileInfo GetCatalogueFileInfo()
        {
            return GlobalConfiguration.Get<CatalogueFileInfo>();
        }

        /// <summary>
        /// Установить информацию о файле с каталогом
        /// </summary>
        /// <param name="conf">Файл с каталогом</param>
        public static void SetCatalogueFileInfo(CatalogueFileInfo conf)
        {
            GlobalConfiguration.Set(conf);
        }

        /// <summary>
        /// Очищает кэш и заново парсит каталог и обновляет все связанные структуры, не обращаясь к базе данных для проверки версии файла.
        /// </summary>
        /// <param name="fileName">Определяет файл с каталогом</param>
        public static void Update(string fileName)
        {
            // An empty fileName falls back to the name stored in the database.
            Init(true, fileName, false);
        }

        /// <summary>
        /// Обновляет данные о материалах из каталога
        /// </summary>
        public static void UpdateMaterialsAvailability()
        {
            // Reuses the cached tree without reading the file, and does nothing when no tree has
            // been loaded.
            Init(true, null, true);
        }

        /// <summary>
        /// Заново парсит каталог и обновляет все связанные структуры.
        /// </summary>
        public static void Init()
        {
            // Does nothing after the first attempt, whether or not that attempt loaded a tree.
            Init(false, null, false);
        }

        /// <summary>
        /// Заново парсит каталог и обновляет все связанные структуры.
        /// </summary>
        private static void Init(bool force, string fileName, bool skipFileParse)
        {
            if (!_inited | force)
            {
                // This is set before any check, so a return below for a missing file name or file
                // still counts as initialised. Later Init() calls then do nothing, and
                // GetCatalogue returns null until Update is called.
                _inited = true;
                string fullFileName = null;
                string finaleFileContent = null;
                if (force && skipFileParse && _catalogeElement == null)
                {
                    return;
                }
                Dictionary<string, DateTime> materialsDictionary;
                // The connection lives only while the file name and download dates are read; the
                // file is read and parsed after it is closed.
                using (IDbConnection connection = new PostgreSqlConnectionFactoryFactory().Create().OpenDbConnection())
                {
                    var nativeDbConnection = new NativeDbConnectionBasedOnDbConnection(connection);
                    if (!skipFileParse)
                    {
                        fileName = string.IsNullOrEmpty(fileName) ? GetCatalogueFileName(nativeDbConnection) : fileName;
                        if (string.IsNullOrEmpty(fileName))
                        {
                            return;
                        }
                        // Path.Combine returns fileName itself when it is an absolute path, so a
                        // rooted name bypasses the data folder.
                        fullFileName = Path.Combine(JALNOTIX.Core.PlatformPaths.Default.Data, fileName);
                        if (!File.Exists(fullFileName))
                        {
                            return;
                        }
                    }

                    // Download dates are read again on every load, including the in-place
                    // recalculation, so newly downloaded materials get disabled then.
                    materialsDictionary = GetMatrialsDownloadDate(nativeDbConnection);
                }
                if (!skipFileParse)
                {
                    finaleFileContent = File.ReadAllText(fullFileName);
                }

                lock (_lock)
                {
                    if (!skipFileParse)
                    {
                        // On the recalculation path the existing tree is kept and its fields are
                        // overwritten in place.
                        _catalogeElement = JsonSerializer.DeserializeFromString<CatalogueElement>(finaleFileContent);
                    }
                    _lastVersionAndIconMaterialByCodeDictionary = new Dictionary<string, (string, string, int)>();
                    // Only the root's Nodes are walked, so materials attached directly to the root
                    // are neither counted nor updated. The recursion fills the new dictionary
                    // through the static field.
                    _catalogeElement.MaterialsCount = SetMaterialsCountAndCalculateFields(_catalogeElement.Nodes, materialsDictionary, ExamAreaImageProvider.DefaultImage, ExamAreaImageProvider.DefaultAreaName);
                }
            }
        }

        /// <summary>
        /// Устанавливает кол-во
        /// </summary>
        private static int SetMaterialsCountAndCalculateFields(List<CatalogueElement> catalogue, Dictionary<string, DateTime> materialsDate, string imgClass, string branchName)
        {
            // Returns the number of materials in the given nodes and all their descendants, and
            // stores each node's own total in MaterialsCount.
            var sum = 0;
            var parentImgClass = imgClass;
            var parentBranchName = branchName;
            foreach (var item in catalogue)
            {
                // These are reset for every sibling so an area matched on one node does not carry
                // over to the next. A matched area then passes down to all descendants until a
                // deeper node matches another one.
                imgClass = parentImgClass;
                branchName = parentBranchName;
                if (ExamAreaImageProvider.GetValues().TryGetValue(item.Name, out var classImg))
                {
                    item.BranchImgClass = classImg;
                    imgClass = classImg;
                    branchName = item.Name;
                }

                var childSum = 0;
                if (item.Nodes?.Count > 0)
                {
                    childSum += SetMaterialsCountAndCalculateFields(item.Nodes, materialsDate, imgClass, branchName);
                }
                var current = item.Materials?.Count ?? 0;
                if (current > 0)
                {
                    foreach (var material in item.Materials)
                    {
                        // Enabled starts as true on every pass because the tree may be
                        // recalculated in place; the checks below may turn it off.
                        material.Enabled = true;
                        // PregenerationSize is divided by 1024 twice, so 1572864 gives "1.5 МБ".
                        // The decimal separator follows the current culture.
                        material.Size = material.PregenerationSize == null ? "-" : $"{material.PregenerationSize.Value / 1024.0 / 1024.0:0.##} МБ";
                        // Cleared first so that a date from an earlier pass does not survive when
                        // the value no longer parses.
                        material.PregenerationDateFormated = null;
                        if (!string.IsNullOrEmpty(material.PregenerationDate) && DateTime.TryParse(material.PregenerationDate, out var date))
                        {
                            material.PregenerationDateFormated = date.ToString("dd.MM.yyyy");
                        }
                        var (code, version) = GetCodeAndVersion(material.CourseNumber);
                        // A material whose code already has a download date is shown as downloaded
                        // and disabled, though CanBeEnabled below may still be true.
                        if (materialsDate.TryGetValue(code, out var codeDate))
                        {
                            material.DownloadDate = codeDate.ToString("dd.MM.yyyy");
                            material.Enabled = false;
                        }
                        // Without CodeWithExtention the material is disabled and marked as not
                        // enableable, whatever the download check decided.
                        if (string.IsNullOrEmpty(material.CodeWithExtention))
                        {
                            material.Enabled = false;
                            material.CanBeEnabled = false;
                        }
                        else
                        {
                            material.CanBeEnabled = true;
                        }

                        material.Image = imgClass;
                        material.BranchName = branchName;
                        // The highest version of a code wins, with the icon and branch where it
                        // was met; among equal versions the first in depth-first order stays.
                        if (!_lastVersionAndIconMaterialByCodeDictionary.TryGetValue(code, out var last) || last.Item3 < version)
                        {
                            _lastVersionAndIconMaterialByCodeDictionary[code] = (imgClass, branchName, version);
                        }
                    }
                    childSum += current;
                }
                // A node with 2 materials of its own and one child holding 3 gets MaterialsCount
                // 5, and adds that 5 to its parent's sum.
                item.MaterialsCount = childSum;
                sum += childSum;
            }
            return sum;
        }

        /// <summary>
        /// Получает даты курса
        /// </summary>
        /// <param name="nativeDbConnection">Соединение с БД</param>
        private static Dictionary<string, DateTime> GetMatrialsDownloadDate(INativeDbConnection nativeDbConnection)
        {
            // For each code stripped of its version, DISTINCT ON with uploaddate DESC keeps only
            // the latest upload date, which lets ToDictionary below run without duplicate keys.
            // Only commercial, non-normative materials that have a branch are read. Codes that
            // fail the regex become NULL and are dropped by the outer WHERE.
            const string query = @"
SELECT DISTINCT ON (code) code, uploaddate
FROM (
    SELECT 
        CASE WHEN POSITION('.' in m.code) > 0 
            THEN SUBSTRING (code FROM 1 FOR POSITION('.' in m.code) -1) 
            ELSE (SELECT (REGEXP_MATCHES(m.code, '^[a-zA-ZА-Яа-я_\s]+\d{3}'))[1]) 
        END AS code,
        m.uploaddate
    FROM materials m, Branches b
    WHERE
        m.code IS NOT NULL
        AND m.code != ''
        AND m.materialtype != 'Normative'
        AND m.coursesource = 'Commercial'
        AND b.UniqueId = m.materialid
) t
WHERE t.code IS NOT NULL
ORDER BY code, uploaddate DESC
";
            return nativeDbConnection.GetList(query, reader => new
            {
                Code = reader.GetString(0),
                Date = reader.GetDateTime(1),
            })
            .ToDictionary(k => k.Code, v => v.Date);
        }

        /// <summary>
        /// Получить имя файла каталога
        /// </summary>
        /// <param name="nativeDbConnection">Коннектор для работы с БД</param>
        /// <returns>Имя файла</returns>
        private static string GetCatalogueFileName(INativeDbConnection nativeDbConnection)
        {
            Type fileInfoType = typeof(CatalogueFileInfo);
            // The key is the assembly full name and the type full name joined by "::". Guid.Empty
            // as the node id selects the global entry.
            string key = string.Join("::", fileInfoType.Assembly.GetName().FullName, fileInfoType.FullName);
            string selectCatalogueFileInfoSql = "SELECT value FROM globalstorage WHERE key = '" + key + "' AND nodeid = '" + Guid.Empty + "'";
            var configValue = nativeDbConnection.GetList(selectCatalogueFileInfoSql,
                reader => reader.GetString(0)).ToList().FirstOrDefault();

            if (string.IsNullOrEmpty(configValue))
            {
                return string.Empty;
            }

            return JsonSerializer.DeserializeFromString<CatalogueFileInfo>(configValue).FileName;

        }

        /// <summary>
        /// Создает список всех вложенных каталогов.
        /// </summary>
        /// <param name="root">Список который нужно создать</param>
        private static IEnumerable<CatalogueElement> GetCatalogueNodes(this CatalogueElement root)
        {
            // In an iterator method, this check runs only when enumeration starts, not when the
            // method is called.
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }
            yield return root;
            if (root.Nodes != null)
            {
                foreach (var n in root.Nodes)
                {
                    foreach (var i in GetCatalogueNodes(n))
                    {
                        yield return i;
                    }
                }
            }
        }

        /// <summary>
        /// Matches leading Latin or Cyrillic letters, underscores or whitespace followed by exactly
        /// three digits, the same pattern the SQL queries use for the code part.
        /// </summary>
        private static Regex _codeRegex = new Regex("^[a-zA-ZА-Яа-я_\\s]+\\d{3}", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static bool _inited = false;

        private static CatalogueElement _catalogeElement = null;

        private static Dictionary<string, (string, string, int)> _lastVersionAndIconMaterialByCodeDictionary = null;

        private static object _lock = new object();
    }
}
