/*
 * Reads CSV lines that each give an appointment name, its exam areas and its profiles, and links
 * each appointment to existing profiles found by name. For each line the appointment is looked up
 * by name or created. Exam areas are turned into their generated profile names and added together
 * with the profiles listed directly. All entities are then saved in one unit of work. Profiles
 * that cannot be found are reported on the console and skipped.
 */
namespace Calvanex.Domain.LearningCenter.Jobs
{
    using System.IO;
    using System.Linq;
    using System.Text;
    using ServiceStack;

    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Jobs;
    using JALNOTIX.Core.Extensions;

    using Calvanex.I18N;

    public class CreateAppointmentsBasedOnExamAreasAndProfilesCalvanexJob : ICalvanexJob<CalvanexJobVoid>
    {
        /// <summary>
        /// Separates several values inside one field, so "A#B" in the areas column gives two names.
        /// </summary>
        private const string ContentSeporator = "#";

        /// <summary>
        /// Separates the columns of a line; ExamAreas, Profiles and Name below are zero-based
        /// indices into the split fields.
        /// </summary>
        private const string FieldSeporator = ";";

        private const int ExamAreas = 1;

        private const int Profiles = 2;

        private const int Name = 0;

        private readonly IRepository<Entities.Appointment, int> _appointmentRepository;

        private readonly IRepository<Entities.Profile, int> _profileRepository;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly Encoding _csvEncoding;

        private readonly Stream _csvStream;

        private readonly System.Guid _nodeId;

        public CreateAppointmentsBasedOnExamAreasAndProfilesCalvanexJob(
            IRepository<Entities.Appointment, int> appointmentRepository,
            IRepository<Entities.Profile, int> profileRepository,
            IUnitOfWorkFactory unitOfWorkFactory,
            Encoding csvEncoding,
            Stream csvStream,
            System.Guid nodeId)
        {
            _appointmentRepository = appointmentRepository;

            _profileRepository = profileRepository;

            _unitOfWorkFactory = unitOfWorkFactory;

            _csvEncoding = csvEncoding;

            _csvStream = csvStream;

            _nodeId = nodeId;
        }

        public CalvanexJobVoid Execute()
        {
            // ToList runs the whole projection here, so every line is parsed and looked up before
            // anything is saved; a failure on any line leaves nothing saved.
            var entities = _csvStream.GetCsvLines(_csvEncoding).Values.Select(
                e =>
                {
                    // StringSplitOptions.None keeps empty fields, so "Math;;P1" still yields three
                    // entries. A line with fewer than three fields fails at the column access.
                    var array = e.Split(System.StringSplitOptions.None, FieldSeporator);

                    var name = array[Name];

                    // Matching is by exact name, so a line for an existing appointment adds to
                    // that appointment's profiles instead of creating another; existing links are
                    // kept.
                    var entity = _appointmentRepository.FirstOrDefault(a => a.Name == name) ?? new Entities.Appointment() { Name = name };

                    // Each exam area is turned into a profile name with the same template
                    // CreateExamAreasProfilesCalvanexJob uses, so an area links to the profile
                    // generated for it.
                    TrySet(
                        entity,

                        array[ExamAreas].Split(ContentSeporator).Select(a => string.Format(Calvanex.I18N.Domain.LearningCenter.AreaProfileNameTemplate, a)).ToList());

                    TrySet(
                        entity,

                        array[Profiles].Split(ContentSeporator));

                    return entity;
                })
                .ToList();

            // All appointments are saved inside one unit of work and committed together.
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                foreach (var entity in entities)
                {
                    _appointmentRepository.Save(entity);
                }

                unitOfWork.Commit();
            }

            return new CalvanexJobVoid();
        }

        /// <summary>
        /// Links each name that resolves to a stored profile. The Contains check stops a profile
        /// from being added twice when it comes both through an exam area and through the profile
        /// column.
        /// </summary>
        private void TrySet(Entities.Appointment entity, System.Collections.Generic.ICollection<string> profiles)
        {
            foreach (var name in profiles)
            {
                var profile = _profileRepository.FirstOrDefault(p => p.Name == name);

                if (profile == null)
                {
                    // The node id is included so the output shows which node lacks the profile;
                    // the loop then moves on to the next name.
                    System.Console.WriteLine("Профиль [{0}] не найден на узле [{1}].".FormatWith(name, _nodeId));
                }

                if (profile != null
                    && !entity.Profiles.Contains(profile))
                {
                    entity.Profiles.Add(profile);
                }
            }
        }
    }
}
