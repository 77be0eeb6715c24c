namespace JALNOTIX.Core.Data.Entities
{
	public interface ILockable
	{
		bool IsLocked { get; set; }
	}
}
