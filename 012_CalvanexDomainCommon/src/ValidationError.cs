/*
 * Data holder for one validation result on a field: its type, an error flag and a message.
 */
namespace Calvanex.Domain.Common
{
	public class ValidationError
	{
		public string FieldName { get; set; }
		public TypeValidationError Type { get; set; }
		public bool IsError { get; set; }
		public string Message { get; set; }
		public string InvalidStudyFlowNames { get; set; }
	}
}
