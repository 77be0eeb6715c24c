namespace Calvanex.Courses
{
	/// <summary>
	/// Opens a training package file.
	/// </summary>
	public interface ITrainingLoader
	{
		ITrainingFacade Load(string fileName);
	}
}
