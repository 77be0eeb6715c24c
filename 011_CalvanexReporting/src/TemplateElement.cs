namespace Calvanex.Reporting
{
	/// <summary>
	/// One input of a report form. Endpoint applies only to reference-list elements. Nullable flags
	/// leave "not specified" distinct from false.
	/// </summary>
	public class TemplateElement
	{
		/// <summary>
		/// Системное имя
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Тип элемента
		/// </summary>
		public ElementType Type { get; set; }

		/// <summary>
		/// Эндпоинт для элементов с типом справочник
		/// </summary>
		public EndpointConfig Endpoint { get; set; }

		/// <summary>
		/// Значение по умолчанию
		/// </summary>
		public string DefaultValue { get; set; }

		/// <summary>
		/// Отображаемое имя
		/// </summary>
		public string Label { get; set; }

		/// <summary>
		/// Возможность безграничного выбора элементов для типов справочника
		/// </summary>
		public bool? IsMultipleSelect { get; set; }

		/// <summary>
		/// Признак обязательности ввода
		/// </summary>
		public bool? Required { get; set; }

		/// <summary>
		/// Специфические атрибуты элемента
		/// </summary>
		public ElementAttributes Attributes { get; set; }
	}
}
