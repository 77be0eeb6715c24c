using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Dto;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
// документация по формату работы со Excel http://officeopenxml.com/anatomyofOOXML-xlsx.php 
// примеры работы http://www.packageml.com/openxml-excel-readingspreadsheet-part1/
// с помощью средств .NET нельзя взять отформатированное значение ячейки
//                          и нужно определять тип данных
namespace Calvanex.Domain.Exam.NHibernate.Services
{
    /// <summary>
    /// Сервис импорта сведений о регистрационных номерах из электронного реестра, представленного в формате xlsx
    /// </summary>
    public class SetRegistryNumberService : ISetRegistryNumberService
    {
        /// <summary>
        /// Размер порции записей для обновления регистрационных номеров за один обход.        
        /// </summary>
        /// <remarks>
        /// Один обход это: получение данных порции из файла, получение данных по аттемптам из БД, обновление аттемптов и запись в БД
        /// </remarks>
        private const int chunkSize = 100;
        /// <summary>
        /// Импорт регистрационных номеров из Excel 2007
        /// </summary>
        /// <param name="fileStream">Поток, содержащий xlsx файл с реестром</param>
        /// <param name="profileAttemptRepo">Хранилище попыток для внесения изменений в базу данных</param>
        /// <returns>Результат обновления регистрационных номеров</returns>
        public UpdateResult Set(Stream fileStream, IRepository<ProfileAttemptSchema, Guid> profileAttemptRepo)
        {
            // The exam area list is loaded on every import. ToDictionary throws if two areas share
            // a code.
            var examAreas = new CachedExamAreasListProvider(new XmlExamAreasListProvider(CalvanexPaths.Default.ExamAreasListFile)).GetAreas();
            // Keyed by code with the name as value. Names are looked up by scanning values, so a
            // cell must equal an area name exactly, case included.
            var dicExamAreasByName = examAreas.ToDictionary(e => e.Code, e => e.Name);
            // Success is set to false only by an Error root in SetFromXML, so a spreadsheet import
            // always reports success.
            var result = new UpdateResult { UpdateCount = 0, Success = true, ErrorCode = String.Empty, ErrorMessage = String.Empty };

            using (var spreadsheet = SpreadsheetDocument.Open(fileStream, false))
            {
                var wbPart = spreadsheet.WorkbookPart;
                // Only the first worksheet part in the package is read. Any other sheets are
                // ignored.
                var wsPart = wbPart.WorksheetParts.First();
                bool isNewRow = false;
                bool rowHasCells = false;
                var registryDto = new RegistryDto();
                // The forward-only reader streams elements without loading the whole sheet, so
                // memory does not grow with the number of registry rows.
                var reader = OpenXmlReader.Create(wsPart);
                int recordsCount = 0;
                int rowsRead = 0;
                var dtos = new List<RegistryDto>();
                using (reader)
                while (reader.Read())
                {
                    // A record ends when its column O cell is read, or at the end of its Row
                    // element when the row has no O cell in the file.
                    if (reader.ElementType != typeof(Cell) && !(reader.ElementType == typeof(Row) && reader.IsEndElement && rowHasCells)) continue;

                    var c = reader.ElementType == typeof(Cell) ? (Cell)reader.LoadCurrentElement() : null;
                    // The value is fetched for every cell, including columns that are never used.
                    string cellValue = c != null ? FetchCellValue(c, wbPart) : null;
                    // The digit after the letter stops two-letter columns such as AB or NA from
                    // matching the one-letter patterns.
                    if (c == null)
                    {
                        isNewRow = true;
                    }
                    else if (_aRef.IsMatch(c.CellReference.Value))
                    {
                        // определение регистрационного номера
                        registryDto.RegistryNumber = cellValue;
                    }
                    else if (_bRef.IsMatch(c.CellReference.Value))
                    {
                        // определение идентификатора пакета
                        registryDto.IdPackage = cellValue;
                    }
                    else if (_dRef.IsMatch(c.CellReference.Value))
                    {
                        // определение фамилии
                        registryDto.Surname = cellValue;
                    }
                    else if (_eRef.IsMatch(c.CellReference.Value))
                    {
                        // определение имени
                        registryDto.Name = cellValue;
                    }
                    else if (_fRef.IsMatch(c.CellReference.Value))
                    {
                        // определение отчества
                        registryDto.Thirdname = cellValue;
                    }
                    else if (_gRef.IsMatch(c.CellReference.Value))
                    {
                        // определение СНИЛС
                        registryDto.Snils = cellValue;
                    }
                    else if (_nRef.IsMatch(c.CellReference.Value))
                    {
                        // определение номера протокола принятия решения
                        registryDto.ProtocolNumber = cellValue;
                    }
                    else if (_oRef.IsMatch(c.CellReference.Value))
                    {
                        // определение сферы проведения ГИА
                        var examArea = dicExamAreasByName.FirstOrDefault(x => x.Value == cellValue);
                        // When no name matches, FirstOrDefault returns a pair with a null key and
                        // ExamAreaCode stays unset. That record then matches no attempt.
                        if (!String.IsNullOrWhiteSpace(examArea.Key))
                        {
                            registryDto.ExamAreaCode = examArea.Key;
                        }
                        // Column O is treated as the last column of a row. The row is closed even
                        // if its area name was not recognised.
                        isNewRow = true;
                    }

                    rowHasCells = true;
                    // rowsRead is pre-incremented before validation, so the first row passed to
                    // IsValid is 1. Every closed row counts, header included.
                    if (isNewRow)
                    {
                        // формирование объекта на основе обработки очередной строки
                        if (registryDto.IsValid(++rowsRead, result))
                        {
                            recordsCount++;
                            dtos.Add(registryDto);
                        }
                        // A fresh object is needed because the previous one is now held by
                        // reference in dtos.
                        registryDto = new RegistryDto();
                        // обработка порции данных
                        if (recordsCount >= chunkSize)
                        {
                            // A flush every 100 valid rows keeps each query's IN lists at 100
                            // values or fewer.
                            SetRegistryNumberForProfileAttempt(dtos, profileAttemptRepo, result);
                            recordsCount = 0;
                            dtos.Clear();
                        }
                        isNewRow = false;
                        rowHasCells = false;
                    }
                }

                // Handles the remaining partial batch. When there are no valid rows, no query is
                // made.
                if (recordsCount > 0)
                {
                    // обработка остатка данных
                    SetRegistryNumberForProfileAttempt(dtos, profileAttemptRepo, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Получение конкретного значения для ячейки
        /// </summary>
        /// <param name="c">Ячейка</param>
        /// <param name="workbookPart">Рабочая книга</param>
        /// <returns>Значение ячейки</returns>
        private static string FetchCellValue(Cell c, WorkbookPart workbookPart)
        {
            // 	https://stackoverflow.com/questions/5754606/interpreting-an-excel-sheet-using-openxml-where-some-cellscolumns-are-empty-on-t
            var cellValue = c.DataType != null && c.DataType == CellValues.SharedString
                ? workbookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ElementAt(
                    int.Parse(c.CellValue.InnerText)).InnerText
                : c.InnerText;
            // A shared-string cell holds only an index into the workbook's shared string table.
            // Other cells return their raw text, so numbers and dates come back unformatted.
            return cellValue;
        }

        /// <summary>
        /// Регулярное выражение для поиска ячейки А
        /// </summary>
        private readonly Regex _aRef = new Regex(@"^A\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки B
        /// </summary>
        private readonly Regex _bRef = new Regex(@"^B\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки D
        /// </summary>
        private readonly Regex _dRef = new Regex(@"^D\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки E
        /// </summary>
        private readonly Regex _eRef = new Regex(@"^E\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки F
        /// </summary>
        private readonly Regex _fRef = new Regex(@"^F\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки G
        /// </summary>
        private readonly Regex _gRef = new Regex(@"^G\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки N
        /// </summary>
        private readonly Regex _nRef = new Regex(@"^N\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Регулярное выражение для поиска ячейки O
        /// </summary>
        private readonly Regex _oRef = new Regex(@"^O\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Runs one query per batch, matching attempts whose SNILS and last protocol number are
        /// both in the batch. The two lists are independent, so the query can return a SNILS paired
        /// with another record's protocol number. The per-record filter below removes those pairs.
        /// </summary>
        private static void SetRegistryNumberForProfileAttempt(IEnumerable<RegistryDto> dtos, IRepository<ProfileAttemptSchema, Guid> profileAttemptRepo, UpdateResult updateResult)
        {
            // Distinct keeps the IN lists no longer than the number of different values in the
            // batch.
            var snilArray = dtos.Select(x => x.Snils).Distinct().ToArray();
            var ProtocolNumberArray = dtos.Select(x => x.ProtocolNumber).Distinct().ToArray();
            var attempts = profileAttemptRepo
                .Where(a => snilArray.Contains(a.EmployeeMapped.Snils) && ProtocolNumberArray.Contains(a.LastProtocolNumber))
                .ToList();
            foreach (var dto in dtos)
            {
                // ExamAreas is a JSON array of area codes. An attempt matches only if its list
                // contains the record's area code.
                var models = attempts
                    .Where(a => a.EmployeeMapped.Snils == dto.Snils
                            && a.LastProtocolNumber == dto.ProtocolNumber
                            && JsonSerializer.DeserializeFromString<List<string>>(a.ExamAreas).Contains(dto.ExamAreaCode)
                    ).ToList();

                // Unmatched records are reported by registry number and full name. An empty name
                // part leaves a double space.
                if (models.Count == 0)
                {
                    updateResult.NotUpdate.Add(new NotUpdate
                    {
                        RegistryNumber = dto.RegistryNumber,
                        FullName = $"{dto.Surname} {dto.Name} {dto.Thirdname}"
                    });
                }

                foreach (var model in models)
                {
                    // This list holds the attempt's area codes. RegistryNumber keeps a parallel
                    // list, where index i is the number for area i.
                    List<string> regNumbers = JsonSerializer.DeserializeFromString<List<string>>(model.ExamAreas);
                    var list = JsonSerializer.DeserializeFromString<List<string>>(model.RegistryNumber);
                    // When no numbers are stored yet, a list aligned to the areas is built and
                    // only the matching slot is filled. For example, areas ["x","y"] with record
                    // area "y" give ["", number]. This counts one update per attempt.
                    if (list == null)
                    {
                        list = new List<string>();
                        foreach (string s in regNumbers)
                        {
                            list.Add(s == dto.ExamAreaCode ? dto.RegistryNumber : string.Empty);
                        }
                        updateResult.UpdateCount++;
                    }
                    else
                    {
                        // Existing numbers are never overwritten; only empty slots for the
                        // matching area are filled. The stored number list must be at least as
                        // long as the area list.
                        for (int i = 0; i < regNumbers.Count; i++)
                        {
                            if (regNumbers[i] == dto.ExamAreaCode && string.IsNullOrWhiteSpace(list[i]))
                            {
                                list[i] = dto.RegistryNumber;
                                updateResult.UpdateCount++;
                            }
                        }
                    }
                    // сериализация
                    model.RegistryNumber = JsonSerializer.SerializeToString(list);
                }
            }
        }

        /// <summary>
        /// Импорт регистрационных номеров из XML
        /// </summary>
        /// <param name="path">Путь к файлу, содержащему xml с реестром</param>
        /// <param name="profileAttemptRepo">Хранилище попыток для внесения изменений в базу данных</param>
        /// <returns>Результат обновления регистрационных номеров</returns>
        public UpdateResult SetFromXML(string path, IRepository<ProfileAttemptSchema, Guid> profileAttemptRepo)
        {
            var examAreas = new CachedExamAreasListProvider(new XmlExamAreasListProvider(CalvanexPaths.Default.ExamAreasListFile)).GetAreas();
            var dicExamAreasByName = examAreas.ToDictionary(e => e.Code, e => e.Name);
            var result = new UpdateResult
            {
                UpdateCount = 0,
                Success = true,
                ErrorCode = String.Empty,
                ErrorMessage = String.Empty
            };

            var dtos = new List<RegistryDto>();

            var xDoc = new XmlDocument();
            // The whole XML file is loaded into memory, unlike the streaming spreadsheet path.
            xDoc.Load(path);
            var root = xDoc.DocumentElement;
            if (root != null)
            {
                // The root element decides the mode. Any root other than EducatedPersons or Error
                // returns success with no updates.
                if (root.Name == "EducatedPersons")
                {
                    // импорт данных
                    foreach (XmlElement xnode in root)
                    {
                        var registryDto = new RegistryDto();
                        var numberAttribute = xnode.Attributes.GetNamedItem("baseNo");
                        var packageAttribute = xnode.Attributes.GetNamedItem("setId");
                        registryDto.RegistryNumber = numberAttribute.InnerText;
                        registryDto.IdPackage = packageAttribute.InnerText;
                        // обход узлов, относящихся к одному аттемпту
                        foreach (XmlNode node in xnode.ChildNodes)
                        {
                            // для работника
                            if (node.Name == "Worker")
                            {
                                foreach (XmlNode item in node.ChildNodes)
                                {

                                    switch (item.Name)
                                    {
                                        case "LastName":
                                            registryDto.Surname = item.InnerText;
                                            break;
                                        case "FirstName":
                                            registryDto.Name = item.InnerText;
                                            break;
                                        case "MiddleName":
                                            registryDto.Thirdname = item.InnerText;
                                            break;
                                        case "Snils":
                                            registryDto.Snils = item.InnerText;
                                            break;
                                    }
                                }
                            }
                            // для сдачи..
                            if (node.Name == "Test")
                            {
                                foreach (XmlNode item in node.ChildNodes)
                                {
                                    switch (item.Name)
                                    {
                                        case "ProtocolNumber":
                                            registryDto.ProtocolNumber = item.InnerText;
                                            break;
                                        // название услуги сопоставляется с кодом сферы проведения ГИА для обеспечения возможности внесения данных в аттемпт
                                        // из-за этого регистрационный номер должен быть установлен после того, как данные о аттемпте попадут на реплику
                                        case "LearnProgramTitle":
                                            // The service title must equal an area name exactly.
                                            // Otherwise ExamAreaCode stays unset and the record
                                            // matches no attempt.
                                            var examArea = dicExamAreasByName.FirstOrDefault(x => x.Value == item.InnerText);
                                            if (!String.IsNullOrWhiteSpace(examArea.Key))
                                            {
                                                registryDto.ExamAreaCode = examArea.Key;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        if (registryDto.IsValid())
                        {
                            dtos.Add(registryDto);
                        }
                    }
                }
                else if (root.Name == "Error")
                {
                    // обнаружена ошибка
                    result.Success = false;
                    // Only the StatusCode and Message children are read. Both default to empty
                    // strings if absent.
                    foreach (XmlElement xnode in root)
                    {
                        switch (xnode.Name)
                        {
                            case "StatusCode":
                                result.ErrorCode = xnode.InnerText;
                                break;
                            case "Message":
                                result.ErrorMessage = xnode.InnerText;
                                break;
                        }
                    }
                }
            }
            // All records go into one batch, so the IN lists are as long as the file's distinct
            // values.
            if (dtos.Any())
            {
                // обработка обнаруженных данных
                SetRegistryNumberForProfileAttempt(dtos, profileAttemptRepo, result);
            }
            return result;
        }
    }
}
