namespace Calvanex.Briefing.Domain.DataServices
{
	using System;
	using Calvanex.I18N;


	/// <summary>
	/// Выброс данного исключения показывает, что при записи данных о работнике
	/// в ячейке excel файла произошла ошибка
	/// </summary>
	public class WorkerProcessingException : Exception
	{
		/// <summary>
		/// Выбрасывает исключение, указывая на какой позиции в файле произошла неожиданная ошибка
		/// </summary>
		public WorkerProcessingException(int col, int row, string message) : base(FormatMessage(col, row, message))
		{
		}

		#region Internal methods
		private static string FormatMessage(int col, int row, string message)
		{
			return string.Format(I18N.Briefing.UI.BulkLoadExceptionMessage, row, col, message);
		}
		#endregion
	}
}
