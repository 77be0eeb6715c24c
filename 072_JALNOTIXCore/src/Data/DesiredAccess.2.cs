namespace JALNOTIX.Core.Data
{
	public enum DesiredAccess
	{
		Read,
		Write
	}
}
