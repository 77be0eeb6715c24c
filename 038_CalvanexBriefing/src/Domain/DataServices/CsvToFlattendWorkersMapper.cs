/*
 * Turns an uploaded semicolon-separated worker file into flattened worker records, validating each
 * row column by column. The public Map reads the stream's lines and hands each row's column array
 * to the private Map. That method checks names, email, birth date and year, number, professions,
 * subdivision and profiles in turn. At the first bad value it throws a WorkerProcessingException
 * carrying the column and row. Profession and profile cells may hold brace-wrapped comma lists,
 * parsed by two helpers, and profile names must match the profiles supplied with the stream.
 */
using Calvanex.Briefing.Domain.NotPersisted;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses.Package;
using JALNOTIX.Core.Extensions;
using ServiceStack.Text;

namespace Calvanex.Briefing.Domain.DataServices
{
    using UI = global::Calvanex.I18N.Briefing.UI;

    public class CsvToFlattendWorkersMapper : IMapper<WorkerStreamWithData, ICollection<FlattendWorker>>
    {
        public ICollection<FlattendWorker> Map(WorkerStreamWithData workerStreamWithData)
        {
            // ToList maps every row at once, so the first invalid row's exception surfaces from
            // this call and no partial collection is returned.
            return JALNOTIX.Core.Extensions.StreamExtensions.GetCsvLines(workerStreamWithData.Stream, Encoding.GetEncoding(1251))
                .Select(e => Map(e.Key, e.Value.GetColumns(';').ToArray(), workerStreamWithData)).ToList();
        }

        /// <summary>
        /// The whole value must be letters from just one of the two listed ranges plus spaces, so
        /// the two ranges cannot be mixed; the surname pattern below also allows hyphens.
        /// </summary>
        private static readonly Regex _nameRegex =
            new Regex(@"^([\u0401\u0451\u0410-\u044F\ ]{1,})|([\u0041-\u005a\u0061-\u007a\ ]{1,})$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly Regex _surnameRegex =
            new Regex(@"^([\u0401\u0451\u0410-\u044F\ -]{1,})|([\u0041-\u005a\u0061-\u007a\ -]{1,})$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Also limits a non-empty value to 2 to 50 characters, while the last branch lets an empty
        /// string pass.
        /// </summary>
        private static readonly Regex _givenNameRegex =
            new Regex(
                @"^((?=.{2,50}$)(([\u0401\u0451\u0410-\u044F\ ]{1,})|([\u0041-\u005a\u0061-\u007a\ ]{1,}))$)|(^.{0})$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly Regex _emailRegex =
            new Regex(Worker.EmailRegex,
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly Regex _birthYearRegex =
            new Regex(@"\d{4}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly Regex _numberRegex =
            new Regex(@"[^{}]*", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly Regex _arrayRegex = new Regex(@"^\{(?<array>.+)\}$");

        /// <summary>
        /// The patterns anchor only one side of each alternative, so the match must start at 0 and
        /// span the whole value; "1Anna" matches "Anna" at index 1 and is rejected.
        /// </summary>
        private static bool IsValid(Regex regex, string value)
        {
            var match = regex.Match(value);
            return match.Success && match.Index == 0 && match.Length == value.Length;
        }

        private static FlattendWorker Map(int index, string[] properties, WorkerStreamWithData workerStreamWithData)
        {
            // The surname is column 0 and the first name column 1, then given name, birth year,
            // number, professions, subdivision, profiles, email and birth date. Exceptions report
            // the column as position plus one and the row as index plus one.
            var name = properties.GetElementAtOrDefault(1);
            var secondName = properties.GetElementAtOrDefault(0);
            var givenname = properties.GetElementAtOrDefault(2);
            var birthYear = properties.GetElementAtOrDefault(3);
            var number = properties.GetElementAtOrDefault(4);
            var professions = properties.GetElementAtOrDefault(5);
            var subdivisionName = properties.GetElementAtOrDefault(6);
            var profiles = properties.GetElementAtOrDefault(7);
            var email = properties.GetElementAtOrDefault(8);
            var birthDate = properties.GetElementAtOrDefault(9);

            // Used only for the subdivision restriction on non-global users.
            var parentSubdivisionsNames =
                workerStreamWithData.SystemUser?.Subdivisions.Select(s => s.Name).ToArray() ?? new string[0];

            if (string.IsNullOrWhiteSpace(secondName))
                throw new WorkerProcessingException(1, index + 1, UI.RequiredDataDoesNotExist);
            if (!IsValid(_surnameRegex, secondName))
                throw new WorkerProcessingException(1, index + 1,
                    string.Format(UI.WorkerSurnameIncorrect, UI.SecondName));
            if (string.IsNullOrWhiteSpace(name))
                throw new WorkerProcessingException(2, index + 1, UI.RequiredDataDoesNotExist);
            if (!IsValid(_nameRegex, name))
                throw new WorkerProcessingException(2, index + 1, UI.WorkerNameIncorrect);
            if (!string.IsNullOrWhiteSpace(givenname) && !IsValid(_givenNameRegex, givenname))
                throw new WorkerProcessingException(3, index + 1, UI.WorkerGivenNameIncorrect);
            if (!string.IsNullOrWhiteSpace(email) && !IsValid(_emailRegex, email))
                throw new WorkerProcessingException(9, index + 1, UI.EmailIncorrect);

            // The default DateTime stands for no birth date, so a parsed date equal to it also
            // counts as absent.
            DateTime dBirthDate = new DateTime();
            if (!string.IsNullOrWhiteSpace(birthDate) && !DateTime.TryParse(birthDate, out dBirthDate))
                throw new WorkerProcessingException(10, index + 1, UI.BirthDateIncorrect);
            
            int birthYear2;
            // A missing or non-numeric year column falls back to the birth date's year, and with
            // neither the row fails.
            if (string.IsNullOrWhiteSpace(birthYear) || !int.TryParse(birthYear, out birthYear2))
            {
                if (dBirthDate == new DateTime())
                    throw new WorkerProcessingException(4, index + 1, UI.RequiredDataDoesNotExist);
                else
                    birthYear2 = dBirthDate.Year;
            }

            // A valid birth date overrides the year column, so year 1985 with date 1990-05-01
            // stores 1990.
            if (dBirthDate != new DateTime())
                birthYear2 = dBirthDate.Year;

            // Accepted years run from 1920 to the current year and must be exactly four digits.
            if (birthYear2 < 1920 || birthYear2 > DateTime.Now.Year || !IsValid(_birthYearRegex, birthYear2.ToString()))
                throw new WorkerProcessingException(4, index + 1,
                    string.Format(UI.BirthYearInvalid, UI.BirthYear));


            if (workerStreamWithData.IsRequiredWorkerNumber && string.IsNullOrWhiteSpace(number))
                throw new WorkerProcessingException(5, index + 1,
                    string.Format(UI.RequiredWorkerNumber, UI.Number));
            // The pattern matches any run without braces, so only values containing { or } fail;
            // an empty number passes when none is required.
            if (!IsValid(_numberRegex, number))
                throw new WorkerProcessingException(5, index + 1,
                    string.Format(UI.NoSquiggleBrackets, UI.Number));

            if (string.IsNullOrWhiteSpace(professions))
                throw new WorkerProcessingException(6, index + 1, UI.RequiredDataDoesNotExist);

            // The first listed profession becomes primary and the rest secondary, so
            // "{Welder,Fitter\,senior}" yields Welder as primary plus "Fitter,senior". Any parsing
            // exception is rethrown as a column 6 error.
            var flattendProfessions = new List<WorkerProfessions>();
            try
            {
                var arrayFromString = GetArrayProfessionsFromString(professions);
                flattendProfessions.Add(new WorkerProfessions
                {
                    Name = arrayFromString.FirstOrDefault(),
                    IsPrimary = true
                });
                foreach (var professionName in arrayFromString.Skip(1))
                {
                    flattendProfessions.Add(new WorkerProfessions
                    {
                        Name = professionName,
                        IsPrimary = false
                    });
                }
            }
            catch
            {
                throw new WorkerProcessingException(6, index + 1, UI.RequiredDataDoesNotExist);
            }

            if (string.IsNullOrWhiteSpace(subdivisionName))
                throw new WorkerProcessingException(7, index + 1, UI.RequiredDataDoesNotExist);

            // The restriction applies only when a system user is present and not global; with no
            // user the comparison is false and any subdivision name is accepted.
            if ((workerStreamWithData.SystemUser?.IsGlobal == false) && !parentSubdivisionsNames.Contains(subdivisionName))
                throw new WorkerProcessingException(7, index + 1, UI.SubdivisionNotFound);

            var flattendProfiles = new List<WorkerProfile>();

            try
            {

                // An empty cell yields no profiles. Each listed name must equal an existing
                // profile's Name exactly, or the thrown exception becomes a column 8 error.
                foreach (var profile in GetArrayProfilesFromString(profiles))
                {
                    var foundProfile =
                        workerStreamWithData.ExistingProfiles.Where(x => x.Name == profile)
                            .FirstOrDefault();
                    if (foundProfile == null)
                        throw new Exception();

                    flattendProfiles.Add(new WorkerProfile { Name = profile, Id = foundProfile.Id });

                }
            }
            catch
            {
                throw new WorkerProcessingException(8, index + 1, UI.RequiredDataDoesNotExist);
            }

            // BirthDate stays null when only a year was given; each record gets a new Guid and
            // today's date.
            return new FlattendWorker
            {
                Guid = Guid.NewGuid(),
                CreateDate = DateTime.Now.Date,
                IsActive = true,
                Name = name,
                SecondName = secondName,
                ThirdName = givenname,
                BirthDate = dBirthDate == new DateTime() ? (DateTime?)null : dBirthDate,
                BirthYear = birthYear2,
                Number = number,
                WorkerProfessions = flattendProfessions,
                SubdivisionName = subdivisionName,
                Profiles = flattendProfiles,
                Email = email
            };
        }

        private static ICollection<string> GetArrayProfessionsFromString(string data)
        {
            var resultCollection = new Collection<string>();
            if (string.IsNullOrEmpty(data))
                return resultCollection;

            // "{a,b}" is unwrapped to "a,b", and a bare "a,b" is used as is. "{}" does not match
            // because the group needs a character, so its braces remain and it is rejected.
            string cleanData = data;
            Match match = _arrayRegex.Match(cleanData);
            if (match.Success)
                cleanData = match.Groups["array"].Value;

            if (cleanData.Contains('{') || cleanData.Contains('}'))
                throw new Exception();

            // Escaped commas are swapped for a placeholder before splitting and restored
            // afterwards, so they stay inside one name.
            cleanData = cleanData.Replace(@"\,", @"#**#");
            foreach (var element in cleanData.Split(','))
                resultCollection.Add(element.Replace(@"#**#", @","));

            return resultCollection;
        }

        private static ICollection<string> GetArrayProfilesFromString(string data)
        {
            var resultCollection = new Collection<string>();
            if (string.IsNullOrEmpty(data))
                return resultCollection;

            string cleanData = data;
            Match match = _arrayRegex.Match(cleanData);
            if (match.Success)
                cleanData = match.Groups["array"].Value;

            if (cleanData.Contains('{') || cleanData.Contains('}'))
                throw new Exception();

            // Profile lists have no comma escaping and keep surrounding spaces, which then must
            // match a profile name exactly.
            foreach (var element in cleanData.Split(','))
                resultCollection.Add(element);

            return resultCollection;
        }
    }
}
