/*
 * Immutable settings for ProctorEdu JWTs: a default template, the signing secret, the token
 * lifetime in minutes, and how many minutes issued-at and not-before are backdated.
 */
namespace Calvanex.Auth.Domain.ProctorEdu.Implementations
{
        public class ProctorEduConfiguration : IProctorEduConfiguration
        {
                public ProctorEduConfiguration(string proctorEduTemplate,
                        string proctorEduJwtSecret,
                        int jwtExpirationInMinutes,
                        int notBeforeAndIssuedAtMinutesAgo)
                {
                        Template = proctorEduTemplate;
                        JwtSecret = proctorEduJwtSecret;
                        JwtExpirationInMinutes = jwtExpirationInMinutes;
                        NotBeforeAndIssuedAtMinutesAgo = notBeforeAndIssuedAtMinutesAgo;
                }

                public string Template { get; }

                public string JwtSecret { get; }

                public int JwtExpirationInMinutes { get; }

                /// <summary>
                /// ProctorEduJwtSigner subtracts this from the current time for both nbf and iat,
                /// so a value of 5 accepts a verifier clock running up to five minutes behind.
                /// </summary>
                public int NotBeforeAndIssuedAtMinutesAgo { get; }
        }
}
