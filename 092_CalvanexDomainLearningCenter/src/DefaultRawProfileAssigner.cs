/*
 * Turns raw employee profile-assignment payloads into typed records and either hands them to the
 * injected IProfileAssigner or maps a single payload into a display response. Text payloads are
 * URL-decoded, have their '+' characters restored, are base64-decoded and are read as protobuf.
 * Binary packages are decrypted by the injected IEncryptor and read as a protobuf array. Parse
 * failures on the text path are rethrown as ArgumentException with a localized message. The
 * response mapping resolves profile names against the profile repository, either by plain
 * alternative name or by an MD5 hash of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Security;
using ProtoBuf;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultRawProfileAssigner : IRawProfileAssigner
    {
        private readonly IProfileAssigner _profileAssigner;
        private readonly IEncryptor _encryptor;

        public DefaultRawProfileAssigner(IProfileAssigner profileAssigner, IEncryptor encryptor)
        {
            _profileAssigner = profileAssigner;
            _encryptor = encryptor;
        }

        private static string Decode(string rawAssignProfiles4Employee)
        {
            // UrlDecode turns '+' into a space, but '+' is a base64 character, so spaces are
            // turned back: "ab+c" decodes to "ab c" and returns to "ab+c".
            return HttpUtility.UrlDecode(rawAssignProfiles4Employee).Replace(' ', '+');
        }

        public Services.EmployeesSaveResult Assign(int groupId, params string[] rawAssignProfiles4Employees)
        {
            // A null or empty array is rejected before any decoding happens.
            if (rawAssignProfiles4Employees == null || !rawAssignProfiles4Employees.Any())
            {
                throw new ArgumentException(Calvanex.I18N.Domain.LearningCenter.InvalidRawAssignProfiles4Employees);
            }

            rawAssignProfiles4Employees = rawAssignProfiles4Employees
                .Select(Decode)
                .ToArray();
            AssignProfiles4Employee[] assignProfiles;
            // A base64 or protobuf failure in any one element aborts the whole batch, so nothing
            // reaches the assigner.
            try
            {
                assignProfiles = rawAssignProfiles4Employees.Select(Unmarshal).ToArray();
            }
            catch (Exception exception)
            {
                throw new ArgumentException(Calvanex.I18N.Domain.LearningCenter.InvalidRawAssignProfiles4Employees, exception);
            }

            return _profileAssigner.Assign(groupId, assignProfiles);
        }

        public AssignProfiles4EmployeeData GetDataByQRcode(string rawAssignProfiles4Employees)
        {
            // Null and the empty string are rejected here; a whitespace-only string goes on and
            // fails in Unmarshal instead.
            if (rawAssignProfiles4Employees == null || !rawAssignProfiles4Employees.Any())
            {
                throw new ArgumentException(Calvanex.I18N.Domain.LearningCenter.InvalidRawAssignProfiles4Employees);
            }

            rawAssignProfiles4Employees = Decode(rawAssignProfiles4Employees);
            AssignProfiles4Employee assignProfiles;
            try
            {
                assignProfiles = Unmarshal(rawAssignProfiles4Employees);
            }
            catch (Exception exception)
            {
                throw new ArgumentException(Calvanex.I18N.Domain.LearningCenter.InvalidRawAssignProfiles4Employees, exception);
            }

            return new AssignProfiles4EmployeeData { Employee = MapResponce(assignProfiles) };
        }

        private static AssignProfiles4Employee Unmarshal(string raw)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(raw)))
            {
                return Serializer.Deserialize<AssignProfiles4Employee>(stream);
            }
        }

        /// <summary>
        /// Each entry is resolved in one of these ways. A plain ProfileName is matched against
        /// AlternativeName and replaced by the profile's Name, or else kept with a "missing" notice
        /// appended. Otherwise a ProfileNameHash is compared with the hashed alternative names; an
        /// unmatched entry whose IsExceeded is false is skipped and counted. Any other entry is
        /// kept with an empty name.
        /// </summary>
        private static EmployeeForResponce MapResponce(AssignProfiles4Employee e)
        {
            var profilesForResponce = new List<EmployeeProfileForResponce>();

            // All profiles are loaded and hashed once, so each entry below is looked up in memory
            // rather than with a new query.
            var profiles =
                Repository.Of<Entities.Profile>()
                    .Select(s => new { s.Name, s.AlternativeName, AlternativeNameHash = ComputeHash(s.AlternativeName) }).ToList();
            int missingProfilesCount = 0;

            foreach (var p in e.AssignProfiles)
            {
                // ToShortDateString formats with the current culture, so the text depends on the
                // thread's culture.
                var passedDate = p.DatePassed == null ? Calvanex.I18N.Domain.LearningCenter.NotPassed : p.DatePassed.Value.ToShortDateString();
                string profileName = string.Empty;

                if (!string.IsNullOrEmpty(p.ProfileName))
                {
                    if (profiles.Select(sp => sp.AlternativeName).Contains(p.ProfileName))
                    {
                        profileName = profiles.Where(sp => sp.AlternativeName == p.ProfileName).FirstOrDefault().Name;
                    }
                    else
                    {
                        profileName = $"{p.ProfileName} {Calvanex.I18N.Domain.LearningCenter.MissingInTheSystemNotification}";
                    }
                }
                else if (p.ProfileNameHash != null)
                {
                    // Profiles with an empty alternative name have a null hash and are never
                    // matched by hash.
                    if (profiles.Any(sp => sp.AlternativeNameHash != null && sp.AlternativeNameHash.SequenceEqual(p.ProfileNameHash)))
                    {
                        profileName = profiles.Where(sp => sp.AlternativeNameHash != null && sp.AlternativeNameHash.SequenceEqual(p.ProfileNameHash)).FirstOrDefault().Name;
                    }
                    else if (p.IsExceeded == false)
                    {
                        // Dropped entries are not listed in the response, but the client sees
                        // their number through MissingProfilesCount.
                        missingProfilesCount++;
                        continue;
                    }
                }
                profilesForResponce.Add(new EmployeeProfileForResponce
                {
                    DatePassed = passedDate,
                    ProfileName = profileName,
                    IsExceeded = p.IsExceeded,
                    HasProctoringResult = p.NotApprovedByProctoring != null,
                    NotApprovedByProctoring = p.NotApprovedByProctoring ?? false,
                    AttemptsScores = p.AttemptsScores
                });
            }
            return new EmployeeForResponce
            {
                EmployeeFullName = e.EmployeeFullName,
                CompanyName = e.CompanyName,
                AppointmentName = e.AppointmentName,
                Snils = e.Snils,
                Birthday = e.Birthday,
                EmployeeName = e.EmployeeName,
                EmployeeSurname = e.EmployeeSurname,
                EmployeeGivenname = e.EmployeeGivenname,
                EmployeeProfiles = profilesForResponce,
                MissingProfilesCount = missingProfilesCount,
            };
        }

        /// <summary>
        /// Unlike the string overload, this path does no argument check and does not wrap
        /// decryption or deserialization errors.
        /// </summary>
        public Services.EmployeesSaveResult Assign(int groupId, byte[] package)
        {
            return _profileAssigner.Assign(groupId, DecryptAndDeserialize(package));
        }

        private AssignProfiles4Employee[] DecryptAndDeserialize(byte[] package)
        {
            using (var stream = new MemoryStream(_encryptor.Decrypt(package)))
            {
                return Serializer.Deserialize<AssignProfiles4Employee[]>(stream);
            }
        }

        private static byte[] ComputeHash(string content)
        {
            if (string.IsNullOrEmpty(content))
                return null;
            // The payload's ProfileNameHash can only match if it was computed as MD5 over the same
            // UTF-8 bytes of the alternative name.
            using (var md5 = MD5.Create()) 
                return md5.ComputeHash(Encoding.UTF8.GetBytes(content));
        }
    }
}
