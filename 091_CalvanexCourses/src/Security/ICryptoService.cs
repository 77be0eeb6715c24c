using System.Security.Cryptography;

using JALNOTIX.Core.Security;

namespace Calvanex.Courses.Security {
	/// <summary>
	/// Offers crypto services based on ciphers that are
	/// different for different distribution packages.
	/// </summary>
	/// <seealso cref="CryptoService"/>
	public interface ICryptoService {
		/// <summary>
		/// Creates crypto transformer specific to current distribution package.
		/// </summary>
		ICryptoTransform CreateCryptoTransform(CryptoDirection direction);
	}
}
