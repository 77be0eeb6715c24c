namespace Calvanex.Core.Security
{
    /// <summary>
    /// Defines a password generator
    /// </summary>
    public interface IPasswordGenerator
    {
        /// <summary>
        /// Generates a password of specified length
        /// </summary>
        /// <param name="length">Pass length</param>
        /// <returns>Password</returns>
        string Generate( int length );
    }
}
