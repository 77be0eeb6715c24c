using Sodium;
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global

namespace JALNOTIX.Core.Security
{
	/// <summary>
	/// IK is volatile, so every thread reads the most recently assigned pair.
	/// </summary>
	public static class SecurityKeys
	{
		/// <summary>
		/// Внимание!!! IK содержит закрытый ключ - испольщование на клиентской стороне недопустимо!
		/// </summary>
		public static volatile KeyPair IK;
	}
}
