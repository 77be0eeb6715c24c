/*
 * Declares course deletion by branch id with a file flag, by material id, or by an id array.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Services
{
	public interface ICourseDeletionService
	{
		void Delete(int branchId, bool deleteFile);
		void Delete(Guid materialId);
		void DeleteConcreteMaterials(int[] ids);
	}
}
