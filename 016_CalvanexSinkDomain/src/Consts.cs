/*
 * Holds one shared string constant, the logo image file name for email.
 */
namespace Calvanex.Sink.Domain
{
    public class Consts
    {
        public const string CalvanexEmailLogoName = "calvanex-logo.png";
    }
}
