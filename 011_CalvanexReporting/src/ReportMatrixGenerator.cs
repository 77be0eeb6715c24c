/*
 * Converts between a profile-by-appointment matrix and an Excel worksheet. GenerateExcelFromMatrix
 * copies a template workbook into the caller's stream, restyles each matrix cell from five
 * template cells and writes text for the first row and column, then sizes columns through AutoSize
 * and GetMaxCharacterWidth. GenerateMatrixFromExcel streams the first worksheet cell by cell and
 * resolves each text against profiles, appointments and groups in the repositories. Profiles met
 * first form an ordered list, and mark cells after an appointment name add or remove the profile
 * at the same position. Changed appointments are saved before the profiles and appointments found
 * are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

using SpreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Group = Calvanex.Domain.LearningCenter.Entities.Group;

namespace Calvanex.Reporting
{
    public class ReportMatrixGenerator : IReportMatrixGenerator
    {
        private readonly IRepository<Profile, int> _profilesRepository;
        private readonly IRepository<Appointment, int> _appointmentsRepository;
        private readonly IRepository<Group, int> _groupsRepository;
        /// <summary>
        /// Cell texts that count as a mark linking the profile at that position to the current
        /// appointment; any other text unlinks it.
        /// </summary>
        private string[] _tableMarksArray = {"x", "X", "х", "Х"};


        public ReportMatrixGenerator(
            IRepository<Profile, int> profilesRepository,
            IRepository<Appointment, int> appointmentsRepository,
            IRepository<Group, int> groupsRepository
        )
        {
            _profilesRepository = profilesRepository;
            _appointmentsRepository = appointmentsRepository;
            _groupsRepository = groupsRepository;
        }

        /// <summary>
        /// Precondition: the template's first worksheet needs at least five rows, each starting
        /// with a cell, and the workbook needs a shared string part and a Columns element, or First
        /// and the indexing below throw.
        /// </summary>
        public void GenerateExcelFromMatrix(MemoryStream stream, ProfilesAppoinmentsMatrix[,] matrix, string matrixTemplatePath)
        {
            using (var fileStream = File.Open(matrixTemplatePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.CopyTo(stream);
                // Rewinding lets SpreadsheetDocument read the copied template from its start;
                // opening it editable changes the caller's MemoryStream in place.
                stream.Position = 0;
                var spreadsheetDocument = SpreadsheetDocument.Open(stream, true);
                var worksheetPart = spreadsheetDocument.WorkbookPart.WorksheetParts.First();
                var sharedStringPart = spreadsheetDocument.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();
                var sharedStringTable = sharedStringPart.SharedStringTable;
                var sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

                var rows = sheetData.Descendants<Row>().ToList();
                // The first cell of each of the first five rows serves as a style template, chosen
                // by NumberStyleCell, which therefore ranges from 0 to 4.
                var cellsStyleTemplate = new List<Cell>
                {
                    (Cell)rows[0].GetFirstChild<Cell>().CloneNode(true),
                    (Cell)rows[1].GetFirstChild<Cell>().CloneNode(true),
                    (Cell)rows[2].GetFirstChild<Cell>().CloneNode(true),
                    (Cell)rows[3].GetFirstChild<Cell>().CloneNode(true),
                    (Cell)rows[4].GetFirstChild<Cell>().CloneNode(true)
                }; 
                
                var newRows = new List<Row>();
                // Excel rows are 1-based, so rowIndex is incremented before use and matrix row 0
                // becomes sheet row 1.
                uint rowIndex = 0;
                for (int i = 0; i < matrix.GetLength(0); i++)
                {
                    rowIndex++;
                    var newRow = new Row() {RowIndex = rowIndex};
                    for (int j = 0; j < matrix.GetLength(1); j++)
                    {
                        Cell cell;
                        // An empty matrix entry takes template 0; otherwise NumberStyleCell
                        // selects the template, and a value outside 0 to 4 throws.
                        if (matrix[i, j] == null)
                            cell = (Cell)cellsStyleTemplate[0].CloneNode(true);
                        else
                            cell = (Cell)cellsStyleTemplate[matrix[i, j].NumberStyleCell].CloneNode(true);
                        // Only the header row and the first column receive text, written inline as
                        // String type rather than into the shared string table. Inner cells keep
                        // only what the cloned template cell carries.
                        if ((j == 0 || i == 0) && matrix[i, j] != null)
                        {
                            cell.DataType = CellValues.String;
                            cell.CellValue = new CellValue(matrix[i, j].Text);
                        }
                        // Example: j = 2 with rowIndex = 3 gives the reference "C3".
                        cell.CellReference = GetExcelColumnName(j+1) + rowIndex;
                        newRow.AppendChild(cell);
                    }
                    newRows.Add(newRow);
                }
                // The template rows are discarded and replaced by clones of the new rows, so the
                // sheet ends with exactly matrix.GetLength(0) rows.
                sheetData.RemoveAllChildren<Row>();
                foreach (var t in newRows)
                    sheetData.Append(t.CloneNode(true));
                
                var columns = worksheetPart.Worksheet.GetFirstChild<Columns>();
                // Widths are measured on the final sheet data, so sizing must come after the rows
                // are replaced.
                AutoSize(sheetData, columns);
                worksheetPart.Worksheet.Save();
                spreadsheetDocument.Close();
            }
        }

        /// <summary>
        /// Cells are read in document order, so profile header cells must come before the
        /// appointment rows that mark them. useAlternativeName switches profile matching from Name
        /// to AlternativeName, with two fallbacks.
        /// </summary>
        public (List<Profile> Profiles, List<Appointment> Appointments) GenerateMatrixFromExcel(Stream stream, bool useAlternativeName)
        {
            var profilesToStudy = new List<Profile>();
            var appointments = new List<Appointment>();
            
            using (var doc = SpreadsheetDocument.Open(stream, false))
            {
                var workbookPart = doc.WorkbookPart;
                var worksheetPart = workbookPart.WorksheetParts.First();
                // OpenXmlReader streams elements instead of loading the whole sheet, and only Cell
                // elements are processed.
                OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);
                // currentGroupId 0 means no group has been seen yet, so appointment lookups target
                // ungrouped appointments.
                int currentGroupId = 0;
                // 1-based position in profilesToStudy of the profile that the next mark cell
                // refers to; 0 means no appointment row has started.
                int reverseRowIndex = 0;
                Appointment currentAppointment = null;
                using (reader)
                while (reader.Read())
                {
                    if (reader.ElementType != typeof(Cell))
                        continue;
                    var cell = (Cell) reader.LoadCurrentElement();
                    // Sheet text is lowercased and trimmed, and each repository comparison
                    // lowercases the stored name, so matching ignores case.
                    var cellInnerText = FetchCellValue(cell, workbookPart).ToLower().Trim();
                    
                    Profile profile = null;
                    if (useAlternativeName)
                    {
                        // Ordering by AlternativeName then Id makes the choice among duplicate
                        // alternative names deterministic: the lowest Id wins.
                        profile = _profilesRepository.OrderBy(p => p.AlternativeName).ThenBy(p => p.Id).FirstOrDefault(
                            p => p.AlternativeName.ToLower() == cellInnerText);
                        if (profile == null)
                        {
                            // For text made of the marker, two separator characters, a name and
                            // one closing character, the substring keeps only the name. Example:
                            // with a marker of length L and name "welder", the text length is L +
                            // 9, and Substring(L + 2, 6) returns "welder".
                            if (cellInnerText.StartsWith(I18N.Calvanex.Appointment.NoAlternateName.ToLower()))
                            {
                                profile = _profilesRepository.FirstOrDefault(
                                    p => p.Name.ToLower() == cellInnerText.Substring(I18N.Calvanex.Appointment.NoAlternateName.Length + 2, cellInnerText.Length - I18N.Calvanex.Appointment.NoAlternateName.Length - 3));
                            }
                            else
                            {
                                if (cellInnerText.Contains("("))
                                {
                                    // Text such as "welders (welder)" splits into alternative name
                                    // "welders" and profile name "welder", and both must match the
                                    // same profile.
                                    if (TryGetProfileNames(cellInnerText, out string alternativeName, out string profileName))
                                    {
                                        profile = _profilesRepository.FirstOrDefault(p => p.AlternativeName.ToLower() == alternativeName && p.Name.ToLower() == profileName);
                                    }
                                }
                            }
                        }
                    }
                    
                    else
                        profile = _profilesRepository.FirstOrDefault(p => p.Name.ToLower() == cellInnerText);
                    
                    // Any profile match is treated as a header cell and appended, even if it is
                    // already listed; its index becomes the position used by later mark cells.
                    if (profile != null)
                    {
                        profilesToStudy.Add(profile);
                        continue;
                    }

                    // Appointment names are resolved within the current group, or among
                    // appointments without a group before any group cell.
                    var appointment = currentGroupId == 0 
                        ? _appointmentsRepository.FirstOrDefault(a => a.Name.ToLower() == cellInnerText && a.Group == null)
                        : _appointmentsRepository.FirstOrDefault(a => a.Name.ToLower() == cellInnerText && a.Group.Id == currentGroupId);
                    // An appointment name starts a new mark row whose next cell maps to the first
                    // profile. An appointment appearing in several rows is added to the list each
                    // time.
                    if (appointment != null)
                    {
                        currentAppointment = appointment;
                        reverseRowIndex = 1;
                        appointments.Add(appointment);
                        continue;
                    }

                    // Only the last '/' segment is used as the group name; for example "plant/shop
                    // 2" looks up "shop 2".
                    var groupName = cellInnerText.Split('/').Last();
                    var group = _groupsRepository.FirstOrDefault(g => g.Name.ToLower() == groupName);
                    // A group cell ends the current appointment row and scopes later appointment
                    // lookups to that group. Processing does not stop here, but with no current
                    // appointment the mark block below is skipped.
                    if (group != null)
                    {
                        currentAppointment = null;
                        currentGroupId = group.Id;
                        reverseRowIndex = 1;
                    }

                    if (currentAppointment != null && reverseRowIndex > 0)
                    {
                        // Cells beyond the number of known profiles are skipped without advancing
                        // the index, so the rest of that row is ignored too.
                        if (profilesToStudy.Count < reverseRowIndex)
                            continue;
                        
                        var lastProfile = profilesToStudy[reverseRowIndex - 1];
                      
                        // A mark links lastProfile if it is not already linked; any other text,
                        // including an empty cell present in the sheet, unlinks it.
                        if (_tableMarksArray.Contains(cellInnerText))
                        {
                            if (!currentAppointment.Profiles.Contains(lastProfile))
                                currentAppointment.AddProfile(lastProfile);
                        }
                        else
                        {
                            if (currentAppointment.Profiles.Contains(lastProfile))
                                currentAppointment.Profiles.Remove(lastProfile);
                        }

                        reverseRowIndex++;
                    }
                }
                
                //save all appointments
                foreach (var appointment in appointments)
                {
                    // Saving happens only after the whole sheet is read, once for each time an
                    // appointment was listed.
                    _appointmentsRepository.Save(appointment);
                }
            }

            return (profilesToStudy, appointments);
        }

        /// <summary>
        /// Replaces all column definitions with one custom-width column per cell position. The
        /// width allows n characters at 7 px each plus 5 px padding, truncated to 1/256 of a
        /// character. Example: n = 10 gives (75 / 7) * 256 = 2742.86, truncated to 2742, then / 256
        /// = 10.7109375.
        /// </summary>
        private void AutoSize(SheetData sheetData, Columns columns)
        {
            Dictionary<int, int> maxColWidth = GetMaxCharacterWidth(sheetData);
            columns.RemoveAllChildren();
            double characterWidth = 7;
            foreach (var item in maxColWidth)
            {
                var width = Math.Truncate(((item.Value * characterWidth + 5) / characterWidth) * 256) / 256;
                // Min and Max are 1-based column numbers, hence Key + 1 for the 0-based position.
                Column col = new Column()
                {
                    BestFit = true,
                    Min = (uint) (item.Key + 1),
                    Max = (uint) (item.Key + 1),
                    CustomWidth = true,
                    Width = width
                };
                columns.Append(col);
            }
        }
        /// <summary>
        /// Returns, for each 0-based cell position, the largest adjusted text length in any row.
        /// Lengths are capped at 20, and row heights grow instead.
        /// </summary>
        private Dictionary<int, int> GetMaxCharacterWidth(SheetData sheetData)
        {
            Dictionary<int, int> maxColWidth = new Dictionary<int, int>();
            var rows = sheetData.Elements<Row>();
            // Style indices 5 to 8 add 3 plus a quarter of the length, and 1 to 4 and 6 to 8 add
            // one more, so 6, 7 and 8 get both. Example: length 12 with style 6 becomes 12 + 3 + 3
            // + 1 = 19.
            uint[] cellIdWithoutMerge = { 5, 6, 7, 8 };
            uint[] cellIdWithMargin = {1, 2, 3, 4, 6, 7, 8};
            const int minRowHeight = 15;
            const int maxColCount = 20;
            foreach (var row in rows)
            {
                var cells = row.Elements<Cell>().ToArray();

                for (int i = 0; i < cells.Length; i++)
                {
                    var cell = cells[i];
                    // The length is taken from the raw CellValue text; a cell without a value
                    // counts as 0.
                    var cellValue = cell.CellValue == null ? string.Empty : cell.CellValue.InnerText;
                    var cellTextLength = cellValue.Length;

                    if (cell.StyleIndex != null && cellIdWithoutMerge.Contains((uint) cell.StyleIndex))
                    {
                        var moreWidth = (int) Math.Truncate(cellTextLength / (double) 4);
                        cellTextLength += 3 + moreWidth;
                    }

                    if (cell.StyleIndex != null && cellIdWithMargin.Contains((uint) cell.StyleIndex))
                    {
                        cellTextLength += 1;
                    }

                    // Longer text wraps. Example: length 45 sets the row height to at least
                    // ceil(45 / 20) * 15 = 45 and counts as width 20.
                    if (cellTextLength > maxColCount)
                    {
                        row.Height = Math.Max(row.Height == null ? 0 : row.Height.Value,
                            Math.Ceiling(cellTextLength / (double) maxColCount) * minRowHeight);
                        cellTextLength = maxColCount;
                    }
                    
                    // The cell's position in the row, not its reference, keys the column, so rows
                    // are expected to have no gaps.
                    if (maxColWidth.ContainsKey(i))
                    {
                        int width = maxColWidth[i];
                        if (cellTextLength > width)
                            maxColWidth[i] = cellTextLength;
                    }
                    else
                        maxColWidth.Add(i, cellTextLength);
                }
            }

            return maxColWidth;
        }
        
        /// <summary>
        /// Converts a 1-based column number to letters. Example: 28 gives modulo 1, so 'B', then
        /// (28 - 1) / 26 = 1 gives 'A', so "AB".
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            string columnName = "";
            while (columnNumber > 0)
            {
                int modulo = (columnNumber - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                columnNumber = (columnNumber - modulo) / 26;
            }

            return columnName;
        }
        
        /// <summary>
        /// A shared-string cell stores an index into the shared string table, which is resolved
        /// here; other cells use their inner text directly.
        /// </summary>
        private static string FetchCellValue(Cell c, WorkbookPart workbookPart)
        {
            string cellInnerText;
            if (c.DataType != null && c.DataType == CellValues.SharedString)
            {
                var stringItem = workbookPart.SharedStringTablePart.SharedStringTable
                    .Elements<SharedStringItem>()
                    .ElementAt(int.Parse(c.CellValue.InnerText));
                // Text?.Text covers plain items, and InnerText falls back to items made of
                // rich-text runs.
                cellInnerText = stringItem.Text?.Text ?? stringItem.InnerText;
            }
            else
                cellInnerText = c.InnerText;
            return cellInnerText;
        }

        /// <summary>
        /// Splits "alternative (profile)" at the '(' matching the final ')'. It scans backwards
        /// with a stack so that nested parentheses stay in the profile part.
        /// </summary>
        private static bool TryGetProfileNames(string source, out string alternativeName, out string profileName)
        {
            var stack = new Stack<char>();
            var tempArray = source.Reverse().ToArray();
            var count = source.Length;
            for (int i = 0; i < tempArray.Count(); i++)
            {
                var c = tempArray[i];
                char? popped = null;
                if (c == ')')
                {
                    stack.Push(c);
                }
                else if (c == '(' && stack.Any())
                    popped = stack.Pop();

                if (popped == ')')
                {
                    // count becomes the index just after the matching '(' in the original string.
                    count = source.Length - i;
                    if (!stack.Any())
                        break;
                }
            }

            // Example: "abc (def)" has length 9, and its '(' is met at reversed position 4, so
            // count = 5, alternativeName is the first 3 characters "abc" (dropping " (") and
            // profileName is 3 characters from index 5, "def". With no matched pair, count stays
            // at the full length and the method returns false.
            if (count < 2 || count > source.Length - 2)
            {
                alternativeName = profileName = string.Empty;
                return false;
            }
            alternativeName = source.Substring(0, count - 2);
            profileName = source.Substring(count, source.Length - count - 1);

            return true;
        }
    }
}
