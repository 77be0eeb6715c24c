/*
 * Carries a file name and an ICryptoService together as one settable context object.
 */
using System.Xml.Serialization;

using Calvanex.Courses.Xml;
using Calvanex.Courses.Security;


namespace Calvanex.Courses.Package
{
	internal class DeserializationContext
	{
		public string FileName
		{
			get;
			set;
		}


		public ICryptoService CryptoService
		{
			get;
			set;
		}
	}
}
