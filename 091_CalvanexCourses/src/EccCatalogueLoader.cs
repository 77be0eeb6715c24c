/*
 * Opens a catalogue package file through a package reader using the crypto service and wraps it in
 * a catalogue facade, returning null instead of throwing when the file is missing.
 */
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using System.IO;

namespace Calvanex.Courses
{
	public class EccCatalogueLoader : ICatalogueLoader
	{
		#region Private members
		private ICryptoService _cryptoService;
		#endregion

		#region Constructors

		/// <summary>
		/// Defaults to a new CryptoService.
		/// </summary>
		public EccCatalogueLoader () : this (new CryptoService ())
		{			
		}

		public EccCatalogueLoader (ICryptoService cryptoService)
		{
			this._cryptoService = cryptoService;
		}

		#endregion

		#region ICatalogueLoader implementation

		public ICatalogueFacade Load (string path)
		{
			if (!File.Exists (path))
				return null;
			return new EccCatalogueFacade (new EcpCoursePackageReader (path, _cryptoService));
		}

		#endregion
	}
}
