/*
 * Copies the multimedia files of one stored course or training package into a folder named after
 * its id, under the media store path. Execute looks the id up in the course repository, loads the
 * package from the course's file name through a file repository built for that call, and walks the
 * package directory for files with the listed media extensions. Each file is streamed to the same
 * relative path under the target folder. Only the non-training facade is disposed afterwards.
 */
namespace Calvanex.Domain.LearningCenter.Jobs
{
    using System;
    using System.IO;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Jobs;
    using JALNOTIX.Core.Security;
    using Calvanex.Core;

    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue;
    using Calvanex.Courses.Security;
    using Calvanex.Courses;
    using Calvanex.Courses.Extensions;

    public class BulkCopyMediaFilesFromScormMaterialCalvanexJob : ICalvanexJob<CalvanexJobVoid>
    {
        /// <summary>
        /// Used both to look up the course and, as text, to name the target subfolder, so files for
        /// id 42 land in a folder named 42 under the media store path.
        /// </summary>
        private readonly int _scormId;
        /// <summary>
        /// Not checked here, so a null root fails only when Path.Combine runs in Execute.
        /// </summary>
        private readonly string _mediaStorePath;
        private readonly ICourseRepository _courseRepository;

        public BulkCopyMediaFilesFromScormMaterialCalvanexJob(int scormId, string mediaStorePath, ICourseRepository courseRepository)
        {
            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }

            _scormId = scormId;
            _mediaStorePath = mediaStorePath;
            _courseRepository = courseRepository;
        }

        public CalvanexJobVoid Execute()
        {
            var course = _courseRepository.GetById(_scormId);

            // A missing record stops the job before any folder is created.
            if (course == null)
            {
                throw new InvalidOperationException(string.Format("SCORM material with id [{0}] doesn`t exist", this._scormId));
            }

            var mediaPath = Path.Combine(this._mediaStorePath, _scormId.ToString());

            // Files already in the folder are not removed; only files with the same relative name
            // are overwritten below.
            if (Directory.Exists(mediaPath) == false)
            {
                Directory.CreateDirectory(mediaPath);
            }

            IMaterialFacade materialFacade;

            Calvanex.Courses.Package.PackageDirectory materialDirectory;

            // The flag picks the loader: trainings come from the training repository, other
            // courses from the course repository. Both give a package directory and a material
            // facade.
            if (course.IsTraining)
            {
                var training = MakeTrainingRepository().Load(course.FileName);
                materialDirectory = training.TrainingDirectory;
                materialFacade = training;
            }
            else
            {
                var courseFacade = MakeFileCoursesRepository().Load(course.FileName);
                materialDirectory = courseFacade.CourseDirectory;
                materialFacade = courseFacade;
            }

            try
            {
            // Each result is a key/value pair: the key is combined with the target folder as a
            // relative path, and the value is opened as the read stream.
            foreach (var mediafile in materialDirectory.GetAllFilesByExtensions(Courses.Extensions.MultimediaExtensions.mp4Extension,
                Courses.Extensions.MultimediaExtensions.flvExtension, Courses.Extensions.MultimediaExtensions.mp3Extension,
                Courses.Extensions.MultimediaExtensions.wavExtension, Courses.Extensions.MultimediaExtensions.oggExtension,
                Courses.Extensions.MultimediaExtensions.swfExtension, Courses.Extensions.MultimediaExtensions.binExtension))
            {
                using (Stream stream = mediafile.Value.OpenUnbuffered())
                {
                    var fileFullPath = Path.Combine(mediaPath, mediafile.Key);
                    // Keys may hold subfolders, so each file's parent folder is created first;
                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(fileFullPath));

                    // File.Create truncates an existing file, so running the job again replaces
                    // earlier copies instead of appending to them.
                    using (FileStream destination = File.Create(fileFullPath))
                    {
                        stream.CopyTo(destination);
                    }
                }
            }
            }
            finally
            {
                // The course facade is disposed once copying ends, also after a failure, since the files
                // were read from its directory.
                if (course.IsTraining == false)
                {
                    ((ICourseFacade)materialFacade).Dispose();
                }
            }

            return new CalvanexJobVoid();
        }

        private static FileCoursesRepository MakeFileCoursesRepository()
        {
            // The course loader gets a crypto service built from file system distribution info,
            // and it reads from the default courses path; the repository also gets the platform
            // update path.
            var courseLoader = new EcpCourseLoader(new CryptoService(new FileSystemDistributionInfoProvider("Calvanex")), CalvanexPaths.Default.Courses);

            return new FileCoursesRepository(courseLoader, CalvanexPaths.Default.Courses, PlatformPaths.Default.Update);
        }

        /// <summary>
        /// Reads from the same courses and update paths as the course repository, but through a
        /// loader with no crypto service.
        /// </summary>
        private static FileTrainingsRepository MakeTrainingRepository()
        {
            var courseLoader = new EtpTrainingLoader();
            return new FileTrainingsRepository(courseLoader, CalvanexPaths.Default.Courses, PlatformPaths.Default.Update);
        }
    }
}
