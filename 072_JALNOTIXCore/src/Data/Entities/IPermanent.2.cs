namespace JALNOTIX.Core.Data.Entities
{
	public interface IPermanent
	{
		bool IsActive { get; set; }
	}
}
