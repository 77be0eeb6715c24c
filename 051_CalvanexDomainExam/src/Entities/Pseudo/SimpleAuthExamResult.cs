/*
 * Extends the simple authorization result with the exam's passed materials.
 */
namespace Calvanex.Domain.Exam.Entities.Pseudo
{
	public class SimpleAuthExamResult : SimpleAuthResult
	{
		public ExamPassedMaterials PassedMaterials { get; set; }
	}
}
