/*
 * Builds an encrypted package describing one study flow for transfer to its cloud URL.
 * MakeEncrypted does all repository reads inside one unit of work: it loads the study flow with
 * its employees, then their flattened profile results, then the profiles' courses and their codes.
 * It groups the results by employee and masks personal fields through MakeAnonimizeEmployee
 * according to user-field settings. It then serializes the package to JSON and encrypts it. The
 * returned result pairs the encrypted bytes with the unencrypted cloud URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NHibernate.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Security;
using I18N = Calvanex.I18N;
using Entities = Calvanex.Domain.LearningCenter.Entities;
using ServiceStack.Text;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultStudyFlowPackageFactory : IStudyFlowPackageFactory
	{
		private readonly IUnitOfWorkFactory 						_unitOfWorkFactory;
		private readonly IRepository<Entities.StudyFlow, Guid> 			_studyFlowRepository;
		private readonly IFlattenedProfileResultRepository 					_flattenedProfileResultRepository;
		private readonly IDisconnectedFlattenedProfileCourseRepository 	_disconnectedFlattenedProfileCourseRepository;
		private readonly ICourseRepository 								_courseRepository;
		private readonly IDistributionInfoProvider     					_distributionInfoProvider;
		private readonly IEncryptor 										_encryptor;
		private readonly IUserFieldsSettingsProvider 						_userFieldsSettingsProvider;
		public DefaultStudyFlowPackageFactory(IUnitOfWorkFactory unitOfWorkFactory,
			IRepository<Entities.StudyFlow, Guid> studyFlowRepository,
			IFlattenedProfileResultRepository flattenedProfileResultRepository,
			IDisconnectedFlattenedProfileCourseRepository disconnectedFlattenedProfileCourseRepository,
			ICourseRepository courseRepository,
			IDistributionInfoProvider distributionInfoProvider, IEncryptor encryptor, IUserFieldsSettingsProvider userFieldsSettingsProvider)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_studyFlowRepository = studyFlowRepository;
			_flattenedProfileResultRepository = flattenedProfileResultRepository;
			_disconnectedFlattenedProfileCourseRepository = disconnectedFlattenedProfileCourseRepository;
			_courseRepository = courseRepository;
			_distributionInfoProvider = distributionInfoProvider;
			_encryptor = encryptor;
			_userFieldsSettingsProvider = userFieldsSettingsProvider;
		}

		public StudyFlowPackageFactoryResult MakeEncrypted(Guid studyFlowId)
		{
			// Every repository query and provider call below runs while this unit of work is open,
			// and the package is built before it is disposed.
			using (_unitOfWorkFactory.Create())
			{
				// FetchMany loads Employees in the same query as the flow. ToList materializes the
				// joined rows before FirstOrDefault, so the row limit is not applied in SQL, where
				// it could cut the employee collection short.
				var studyFlow = _studyFlowRepository.Where(e => e.Id == studyFlowId).FetchMany(e => e.Employees).ToList().FirstOrDefault();
				if (studyFlow == null)
				{
					throw new Exception(string.Format(I18N.Domain.LearningCenter.StudyFlowDoesNotExist, studyFlowId));
				}
				if (string.IsNullOrWhiteSpace(studyFlow.CloudUrl))
				{
					throw new Exception(I18N.Domain.LearningCenter.StudyFlowWithEmptyCloudUrl);
				}
				// A null or empty employee set skips the repository call entirely and yields a
				// package with an empty Employees list.
				var profileResults = studyFlow.Employees == null || studyFlow.Employees.Any() == false
					? new LinkedList<MonitoringFlattenedProfileResult>()
					: _flattenedProfileResultRepository.GetAll(new PartitionParams
					{
						Filter = new FlattenedProfileResultFilter { EmployeeIds = studyFlow.Employees.Select(e => e.Id).ToArray() }
					}).ProfileResult;

				var profileIds = profileResults.Select(r => r.ProfileId).Distinct().ToArray();
				var profileCourses = new Dictionary<int, List<Guid>>();
				var courses = new Dictionary<Guid, string>();
				// With no profiles, profileCourses and courses stay empty, so every employee gets
				// an empty Codes list.
				if (profileIds.Any())
				{
					// Maps each profile id to the material ids of its courses; a material may
					// repeat within a profile, and the Distinct calls later remove the repeats.
					profileCourses = _disconnectedFlattenedProfileCourseRepository.GetAll(profileIds).GroupBy(e => e.ProfileId)
						.ToDictionary(g => g.Key, g => g.Select(e => e.MaterialId).ToList());
					if (profileCourses.Any())
					{
						// ToDictionary throws if GetMany returns the same MaterialId twice;
						// materials that GetMany does not return are later dropped from Codes.
						courses = _courseRepository.GetMany(profileCourses.Values.SelectMany(e => e).Distinct().ToArray())
							.ToDictionary(e => e.MaterialId, e => e.Code);
					}
				}
			    var distributionInfo = _distributionInfoProvider.Get();

                var usersQuota = (PContext.ExecutingModule as Calvanex.Core.CalvanexModule).Activation.UsersQuotaProvider;

                int max = usersQuota.MaxUsers;
                // MaxQuantity resolves as follows: a quota of 0 gives 0; otherwise a positive
                // NumberOfMembers wins; otherwise the quota itself is used, with -1 kept as -1.
                // For example, quota 50 with 20 members gives 20, quota 50 with no member count
                // gives 50, and quota 0 gives 0 whatever the flow says.
                int sfMax = studyFlow.NumberOfMembers.HasValue ? studyFlow.NumberOfMembers.Value : 0;
                var userFieldsSettings = _userFieldsSettingsProvider.Fetch();
				// UtcOffset is the server's local offset when the package is built.
				// BitConverter.ToString renders the distribution id as hyphen-separated hex pairs.
				var package = new StudyFlowPackage
				{
					Id = studyFlow.Id,
					Name = studyFlow.Name,
					Description = studyFlow.Description,
					BeginDate = studyFlow.BeginDate,
					EndDate = studyFlow.EndDate,
                    UtcOffset = DateTimeOffset.Now.Offset,
					CloudUrl = studyFlow.CloudUrl,
                    MaxQuantity = max == 0 ? 0 : (sfMax <= 0 ? (max == -1 ? -1 : max) : sfMax),
					ResponsibleEmail = studyFlow.ResponsibleEmail,
					NotifyOnce = studyFlow.NotifyOnce,
                    DistributionId = BitConverter.ToString(distributionInfo.GetDistributionIdBytes()),
                    CompanyName = distributionInfo.CompanyName,
					Employees = profileResults.GroupBy(e => e.EmployeeId).Select(g =>
					{
					    // Personal fields come only from the group's first row, which is masked in
					    // place. All rows of the group still contribute profile ids to Codes.
					    var ep = MakeAnonimizeEmployee(g.First(), userFieldsSettings);
						// Codes takes the employee's distinct profiles that have courses, flattens
						// them to material ids, and deduplicates. For example, two profiles that
						// both contain material M produce M's code once.
						return new StudyFlowEmployee
						{
					        EmployeeId = ep.EmployeeId,
					        EmployeeFullName = ep.EmployeeFullName,
					        AppointmentName = DistinctAppointments(ep.AppointmentNameWithSeparator),
					        CompanyName = ep.CompanyName,
					        PlacementName = ep.PlacementName,
					        EmployeeEmail = ep.EmployeeEmail,
					        Codes = g.Select(rp => rp.ProfileId).Distinct().Where(p => profileCourses.ContainsKey(p))
					            .SelectMany(p => profileCourses[p]).Distinct().Where(c => courses.ContainsKey(c)).Select(c => courses[c]).ToList(),
					        Snils = ep.Snils,
					        Birthday = ep.Birthday,
					        UILocale = ep.UILocale,
						    EmployeeName = ep.EmployeeName,
                            EmployeeSurname = ep.EmployeeSurname,
                            EmployeeGivenname = ep.EmployeeGivenname
					    };
					}).ToList()
				};
				using (var stream = new System.IO.MemoryStream())
				{
				    // ToArray copies the whole buffer regardless of the stream position left by
				    // serialization.
				    JsonSerializer.SerializeToStream(package, stream);

                    var packageData = stream.ToArray();
					var res = new StudyFlowPackageFactoryResult
					{
						Package = _encryptor.Encrypt(packageData),
						CloudUrl = studyFlow.CloudUrl
					};
					return res;
				}
			}
		}

		/// <summary>
		/// Splits on commas, trims each part, keeps the first occurrence of each, and rejoins with
		/// ", ", so "A,B , A" becomes "A, B". A null or whitespace-only input is returned
		/// unchanged.
		/// </summary>
		private static string DistinctAppointments(string appointments)
		{
			if (!string.IsNullOrWhiteSpace(appointments))
			{
				return string.Join(", ", appointments.Split(',').Select(e => e.Trim()).Distinct().ToArray());
			}
			return appointments;
		}

		/// <summary>
		/// Masks the given row in place and returns the same instance. Each flagged name part is
		/// cut to its first letter plus a dot, so masking a surname or name requires it to be
		/// non-empty. Other flagged fields become empty strings. The full name is surname, name,
		/// then the optional given name; for "Smith", "John", "Lee" with only the surname masked,
		/// it is "S. John Lee".
		/// </summary>
		private MonitoringFlattenedProfileResult MakeAnonimizeEmployee(
			MonitoringFlattenedProfileResult profileResult, UserFieldsSettings userFieldsSettings)
		{
            StringBuilder strb = new StringBuilder();
            if (userFieldsSettings.Surname.NotTransferToAnotherSystem)
            {
                strb.Append(profileResult.EmployeeSurname[0].ToString() + ". ");
                profileResult.EmployeeSurname = profileResult.EmployeeSurname[0].ToString() + ".";
            }
		    else
		    {
		        strb.Append(profileResult.EmployeeSurname + " ");
		    }

		    if (userFieldsSettings.Name.NotTransferToAnotherSystem)
            {
                strb.Append(profileResult.EmployeeName[0].ToString() + ". ");
                profileResult.EmployeeName = profileResult.EmployeeName[0].ToString() + ".";
            }
            else
            {
                strb.Append(profileResult.EmployeeName + " ");
            }

            // A blank given name adds nothing, so the full name then ends with the space left
            // after the name part.
            if (!String.IsNullOrWhiteSpace(profileResult.EmployeeGivenname))
            {
                if (userFieldsSettings.GivenName.NotTransferToAnotherSystem)
                {
                    strb.Append(profileResult.EmployeeGivenname[0].ToString() + ".");
                    profileResult.EmployeeGivenname = profileResult.EmployeeGivenname[0].ToString() + ".";
                }
                else
                {
                    strb.Append(profileResult.EmployeeGivenname);
                }
            }

		    profileResult.EmployeeFullName = strb.ToString();

            if (userFieldsSettings.Appointments.NotTransferToAnotherSystem)
            {
                profileResult.AppointmentName = string.Empty;
            }

            if (userFieldsSettings.Company.NotTransferToAnotherSystem)
            {
                profileResult.CompanyName = string.Empty;
            }

            if (userFieldsSettings.Placement.NotTransferToAnotherSystem)
            {
                profileResult.PlacementName = string.Empty;
            }

            if (userFieldsSettings.Email.NotTransferToAnotherSystem)
            {
                profileResult.EmployeeEmail = string.Empty;
            }

            if (userFieldsSettings.Snils.NotTransferToAnotherSystem)
            {
                profileResult.Snils = string.Empty;
            }

            if (userFieldsSettings.Birthday.NotTransferToAnotherSystem)
            {
                profileResult.Birthday = string.Empty;
            }

            return profileResult;
		}
	}
}
