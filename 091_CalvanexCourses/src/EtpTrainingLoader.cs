namespace Calvanex.Courses
{
	/// <summary>
	/// STAND-IN. The layout of a training package (.etp) is not in this checkout (no writer or
	/// reader of one is), so no training loads: Load answers null, which every caller already
	/// takes as "failed to load" (catalogue update: ErrorFailedToLoad; file handler: 404). The
	/// repository over it still lists the folder's .etp files.
	/// </summary>
	public class EtpTrainingLoader : ITrainingLoader
	{
		public ITrainingFacade Load(string fileName)
		{
			return null;
		}
	}
}
