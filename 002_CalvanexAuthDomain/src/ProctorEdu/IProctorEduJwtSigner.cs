/*
 * Turns a ProctorEdu payload into a signed JWT string.
 */
namespace Calvanex.Auth.Domain.ProctorEdu;

public interface IProctorEduJwtSigner
{
  string Sign(ProctorEduJwtPayload payload);
}
