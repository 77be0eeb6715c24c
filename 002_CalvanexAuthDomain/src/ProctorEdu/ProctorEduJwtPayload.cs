/*
 * Input for ProctorEduJwtSigner. AttemptId becomes "identifier", Material becomes "subject" and
 * ApiUrl becomes "api", and a null Template falls back to the configured one.
 */
using System;

namespace Calvanex.Auth.Domain.ProctorEdu
{
    public class ProctorEduJwtPayload
    {
        public Guid     AttemptId { get; set; }
        public string   Username  { get; set; }
        public string   Nickname  { get; set; }
        public string   Lang      { get; set; }
        public string   ApiUrl    { get; set; }
        public string   Material  { get; set; }
        public string   Template  { get; set; }
        public string[] Labels    { get; set; }
        public string[] Tags      { get; set; }
    }
}
