using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calvanex.Briefing.Instructions
{
	public class InstructionQuestiosParser
	{
		public IEnumerable<ParsedQuestion> Parse(Stream fileStream, String instructionCode)
		{
			List<string> erros = new List<string>();
			using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(fileStream, isEditable: false))
			{
				WorkbookPart workbookPart = spreadsheetDocument.WorkbookPart;
				WorksheetPart worksheetPart = workbookPart.WorksheetParts.First();

				ParsedQuestion parsedQuestion = null;
				ParsedAnswer parsedAnswer = null;

				int lastRowIndexWithValue = 0; //последняя строка в которой хоть что то, но было в ячейке
				Boolean isEmptyRowBetweenData = false; //Есть ли в строке битые ячейки, т.е. состоящие из пробелов или пустые

				Dictionary<string, string> pictureDict = GetPicturesInfo(worksheetPart, erros);
				int lastQuestionIndex = 0; //последний вопрос

				using (OpenXmlReader reader = OpenXmlReader.Create(worksheetPart))
				while (reader.Read())
				{
					if (reader.ElementType == typeof(Cell))
					{
						#region Чтение информации из документа First Phase
						Cell c = (Cell)reader.LoadCurrentElement();
						Tuple<Int32, Int32> cellPosition = GetRowColumnOfCell(c.CellReference.Value);
						Int32 currentRowIndex = cellPosition.Item1;

						if (lastRowIndexWithValue + 1 < currentRowIndex) // строка была пустая
						{
							isEmptyRowBetweenData = true; // битая строка
						}

						lastRowIndexWithValue = currentRowIndex;

						string cellValue = FetchCellValue(c, workbookPart);

						if (_aRef.IsMatch(c.CellReference.Value)) // в первой колонке
						//если мы в ячейке А и без данных или эта строка была битой(были пробелы) или прошлую строку терим - значит начинаем новый вопрос или конец предыдущего, начинаем новый
						{
							if (string.IsNullOrEmpty(cellValue) || isEmptyRowBetweenData)
							{
								if (parsedQuestion != null) // если уже был вопрос - заканчиваем его, начинаем новый (парсим статический итем)
								{
									if (!parsedQuestion.IsEmptyQuestion())
									{
										//если ответ был
										if (parsedAnswer != null)
											parsedQuestion.Answers.Add(parsedAnswer);

										//если вопрос претерпел изменения - добавляем
										List<string> validation = parsedQuestion.ValidateAndFinishQuestion(lastQuestionIndex);

										if (validation.Any())
											erros.AddRange(validation);
										else if (!erros.Any())	// если валидация прошла успешно - записываем данные в пакет
											yield return parsedQuestion;
									}
									else // вопрос не претерпел изменений - это пустая строка
									{
										lastQuestionIndex--;
									}

									parsedQuestion = null;
									parsedAnswer = null;
								}
								if (!string.IsNullOrEmpty(cellValue)) // в первой колонке число - вопрос,
								{
									int questionIndex = 0;
									int.TryParse(cellValue, out questionIndex);

									parsedQuestion = new ParsedQuestion()
									{
										Index = questionIndex,
										StartCell = c.CellReference.Value
									};

									parsedQuestion.QuestionStub.InstructionCode = instructionCode;
									lastQuestionIndex++;
								}
							}
							else // идет с данными
							{
								if (parsedQuestion != null && parsedQuestion.IsEmptyQuestion()) // прошлый вопрос был пуст 
								{
									parsedQuestion = null;
									parsedAnswer = null;
									lastQuestionIndex--;
								}

								if (parsedQuestion == null) // если не было вопроса - начали новый
								{
									parsedAnswer = null;

									int questionIndex = 0;
									int.TryParse(cellValue, out questionIndex);

									parsedQuestion = new ParsedQuestion()
									{
										Index = questionIndex,
										StartCell = c.CellReference.Value
									};

									parsedQuestion.QuestionStub.InstructionCode = instructionCode;
									lastQuestionIndex++;
								}
								else
								{
									//если та ячейка А которая не пустая, то идет новый ответ но уже на существующий вопрос

									// если ответ был - добавляем в список
									if (parsedAnswer != null)
										parsedQuestion.Answers.Add(parsedAnswer);

									int answerIndex = 0;
									int.TryParse(cellValue, out answerIndex);

									parsedAnswer = new ParsedAnswer()
									{
										Index = answerIndex,
										StartCell = c.CellReference.Value
									};
								}
							}
						}
						else if (_bRef.IsMatch(c.CellReference.Value)) //во второй колонке
						{
							if (parsedAnswer != null) // если в ветви ответов
							{
								parsedAnswer.Text = cellValue; //записываем в ветку ответов
							}
							else if (parsedQuestion != null) // если уже была ветка вопроса
							{
								var cellValueKey = cellPosition.Item1 + "," + cellPosition.Item2;
								if (pictureDict.ContainsKey(cellValueKey))
								{
									parsedQuestion.QuestionStub.QuestionMainImg = GetPicture(worksheetPart, pictureDict[cellValueKey]);
								}

								parsedQuestion.Text = cellValue; //записываем в ветку вопроса
							}
							else //не было ни вопроса ни ответа на вопрос, пытается выполнить запись в первую колонку
							{
								parsedQuestion = new ParsedQuestion()
								{
									Index = 0,
									StartCell = c.CellReference.Value,
									Text = cellValue
								};
								lastQuestionIndex++;
							}
						}
						else if (_cRef.IsMatch(c.CellReference.Value)) //в третьей колонке
						{
							if (parsedAnswer != null) // если у нас есть ветка ответа
							{
								if (!string.IsNullOrEmpty(cellValue)) // если не пусто
									if (cellValue == "V") // если там стоит флажок
										parsedAnswer.AnswerStub.IsCorrect = true; // то это правильный ответ. сохранили 
									else
										erros.Add(string.Format(I18N.Briefing.InstructionParser.AnswerIscorrectValueWrong, c.CellReference.Value));
							}
							else if (parsedQuestion != null) // мы в вопросе
							{
								if (!string.IsNullOrEmpty(cellValue)) // если третья колонка вопроса непуста, то это вопрос с тремя и более колонками, пофиг - ошибка
									erros.Add(string.Format(I18N.Briefing.InstructionParser.QuestionThridColumnMustBeEmpty, c.CellReference.Value));
							}
							else // и нету вопроса и нету ответа, но по непонятным причинам свалились в колонку Значит, вопрос
							{
								parsedQuestion = new ParsedQuestion()
								{
									Index = 0,
									StartCell = c.CellReference.Value,
									Text = string.Empty
								};
								lastQuestionIndex++;
								erros.Add(string.Format(I18N.Briefing.InstructionParser.WrongValueInCell, c.CellReference.Value));
							}
						}
						isEmptyRowBetweenData = false;
						#endregion
					}
				}


				#region завершение
				if (parsedQuestion != null)
				{
					if (parsedAnswer != null)
						parsedQuestion.Answers.Add(parsedAnswer);

					List<string> validation = parsedQuestion.ValidateAndFinishQuestion(lastQuestionIndex);

					if (validation.Any())
						erros.AddRange(validation);
					else if (!erros.Any())
						yield return parsedQuestion;
				}

				if (erros.Any())
					throw new InstructionTemplatePartionException(erros);
				#endregion
			}
		} //Parse()

		/// <summary>
		/// получение информации из ячейки
		/// </summary>
		/// <param name="c">Ячейка</param>
		/// <param name="workbookPart">.xlsx документ</param>
		/// <returns>Строковое значение ячейки</returns>
		string FetchCellValue(Cell c, WorkbookPart workbookPart)
		{
			string cellValue;
			if (c.DataType != null && (c.DataType == CellValues.SharedString))
			{
				SharedStringItem item = workbookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ElementAt(
					int.Parse(c.CellValue.InnerText));
				cellValue = item.Text != null ? item.Text.Text : item.InnerText;
			}
			else
			{
				cellValue = c.InnerText;
			}
			return cellValue;
		} //FetchCellValue()

		/// <summary>
		/// Получить расстановку ссылок и ID изображений
		/// </summary>
		/// <param name="workSheet">Таблица</param>
		/// <param name="errors">Ошибки</param>
		/// <returns>Расстановка ресурсов</returns>
		private Dictionary<string, string> GetPicturesInfo(WorksheetPart workSheet, List<string> errors)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();

			if (workSheet.DrawingsPart == null || workSheet.DrawingsPart.WorksheetDrawing == null) //если нет изображений
				return result;

			List<TwoCellAnchor> allImages = workSheet.DrawingsPart.WorksheetDrawing.OfType<TwoCellAnchor>().ToList();
			foreach (TwoCellAnchor picSection in allImages)
			{
				var picture = picSection.OfType<DocumentFormat.OpenXml.Drawing.Spreadsheet.Picture>().FirstOrDefault();
				if (picture == null)
					continue;
				string picId = (string)picture.BlipFill.Blip.Embed;
				string cellKey = picSection.FromMarker.RowId.Text + "," + picSection.FromMarker.ColumnId.Text;
				try
				{
					result.Add(cellKey, picId);
				}
				catch (System.ArgumentException)
				{
					string key = GetCellKeyByRowColumnIndex(picSection.FromMarker.RowId.Text, picSection.FromMarker.ColumnId.Text);
					errors.Add(string.Format(I18N.Briefing.InstructionParser.MultipleImagesInCell, key));
				}
			}

			return result;
		} // GeTPicturesInfo()

		/// <summary>
		/// получить ссылку на ячейку (например А1, В14, и т.д.) 
		/// </summary>
		/// <param name="rowId">Строка ячейки</param>
		/// <param name="columnId">Колонка ячейки</param>
		/// <returns></returns>
		private string GetCellKeyByRowColumnIndex(string rowId, string columnId)
		{
			int rowIndex = int.Parse(rowId) + 1;
			int colIndex = int.Parse(columnId) + 1;

			string col = string.Empty;
			while (colIndex > 0)
			{
				col = ((char)((colIndex - 1) % 26 + 65)).ToString() + col;
				colIndex = (colIndex - 1) / 26;
			}

			return col + rowIndex;
		}  // GetCellKeyByRowColumnIndex()

		/// <summary>
		/// Получить ссылку на изображение
		/// </summary>
		/// <param name="workSheet">Таблица со ссылками на изображение</param>
		/// <param name="id">Иденификатор локации</param>
		/// <returns>Локация</returns>
		private string GetPicture(WorksheetPart workSheet, string id)
		{
			ImagePart imagePart = (ImagePart)workSheet.DrawingsPart.GetPartById(id);
			byte[] buffer;
			using (Stream ts = imagePart.GetStream())
			using (MemoryStream ms = new MemoryStream())
			{
				ts.CopyTo(ms);
				buffer = ms.ToArray();
			}
			return String.Format("<div><img style=\"width: 550px;\" src=\"data:{0};base64,{1}\" />", imagePart.ContentType, Convert.ToBase64String(buffer));
		} // GetPicture()

		/// <summary>
		/// Ссылки выглядят типа А1, А12, AA22 и т.д.
		/// </summary>
		private readonly Regex _aRef = new Regex(@"^A\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		private readonly Regex _bRef = new Regex(@"^B\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		private readonly Regex _cRef = new Regex(@"^C\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		private readonly Regex _colRegex = new Regex(@"(\D+)(\d+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// Получить из ссылки ячейки, индекс ее строки и столбца
		/// </summary>
		/// <param name="reference">Ссылка на яцейку</param>
		/// <returns>Строка и колонка ячейки</returns>
		private Tuple<Int32, Int32> GetRowColumnOfCell(string reference)
		{
			if (string.IsNullOrEmpty(reference))
				return null;
			int col = 0;
			Match match = _colRegex.Match(reference);
			if (!match.Success || match.Groups.Count != 3)
				return null;

			var cellRef = match.Groups[1].Value.ToUpper();
			for (int i = 0; i < cellRef.Length; i++)
			{
				col = (col * 26) + (cellRef[i] - 64);
			}
			--col; //сдвиг
			return new Tuple<Int32, Int32>(int.Parse(match.Groups[2].Value) - 1, col); // -1 поскольку ексель не с нуля начинает ставить индексы
		} // GetRowColumnOfCell()
	} // class InstructionQuestiosParser

	public class InstructionTemplatePartionException : Exception
	{
		public IEnumerable<string> ErrorList { get; private set; }
		public InstructionTemplatePartionException(IEnumerable<string> errorList)
		{
			ErrorList = errorList;
		}
	} //class InstructionTemplatePartionException
}
