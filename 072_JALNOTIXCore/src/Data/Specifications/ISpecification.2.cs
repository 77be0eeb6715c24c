namespace JALNOTIX.Core.Data.Specifications
{
		/// <summary>
		/// Specification Pattern
		/// </summary>
		public interface ISpecification<T> where T : class
		{
            bool IsSatisfiedBy(T item);
		}
}
