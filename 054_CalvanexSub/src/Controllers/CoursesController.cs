/*
 * Takes course update requests over HTTP and turns them into CoursesUpdateQueueItem records in a
 * repository; none of these handlers performs the download or install itself. The internet path
 * builds a serialized request payload from the client's courses, while the offline path accepts an
 * uploaded or server-side zip archive, checks it through ICoursesFromZipProvider and marks the
 * item with the "offline" request text. CheckLaunchedOperationsAsync reads the current item back
 * from IActiveOperationRepository, using that marker to report offline mode, and Cancel hands off
 * to IManualCancelService. Every handler catches all exceptions and answers HTTP 200 with Success
 * false, an error code and the message.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Calvanex.Sub.Attributes;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Exceptions;
using Calvanex.Sub.Domain.Repositories;
using Calvanex.Sub.Models;
using Calvanex.Sub.Network;

namespace Calvanex.Sub.Controllers
{
    /// <summary>
    /// Manages courses.
    /// </summary>
    [Route("api/[controller]")]
    public class CoursesController : ControllerBase
    {
        /// <summary>
        /// Store that receives every new queue item, online and offline alike.
        /// </summary>
        private readonly IAddCoursesUpdateQueueItemRepository _repository;
        /// <summary>
        /// Queried for the course update currently in progress, if any.
        /// </summary>
        private readonly IActiveOperationRepository _stateRepository;
        /// <summary>
        /// Turns a serialized request body into the request id returned by MakeUpdateRequestAsync.
        /// </summary>
        private readonly ICoursesUpdateRequestFactory _coursesUpdateRequestFactory;
        /// <summary>
        /// Reads course names from an archive and reports whether its contents are valid.
        /// </summary>
        private readonly ICoursesFromZipProvider _coursesFromZipProvider;
        /// <summary>
        /// Builds an UpdateCoursesViaZipArchive from a streamed multipart upload.
        /// </summary>
        private readonly IUpdateCoursesViaZipArchiveRequestFactory _updateCoursesViaZipArchiveRequestFactory;
        /// <summary>
        /// Called by Cancel to stop the running operation.
        /// </summary>
        private readonly IManualCancelService _manualCancelCoursesUpdateBackgroundService;
        private readonly ILogger _log;

        public CoursesController(IAddCoursesUpdateQueueItemRepository repository,
                                 IActiveOperationRepository stateRepository,
                                 ICoursesUpdateRequestFactory coursesUpdateRequestFactory,
                                 ICoursesFromZipProvider coursesFromZipProvider,
                                 IUpdateCoursesViaZipArchiveRequestFactory updateCoursesViaZipArchiveRequestFactory,
                                 IManualCancelService manualCancelCoursesUpdateBackgroundService, 
                                 ILogger log)
        {
            _repository = repository;
            _stateRepository = stateRepository;
            _coursesUpdateRequestFactory = coursesUpdateRequestFactory;
            _coursesFromZipProvider = coursesFromZipProvider;
            _updateCoursesViaZipArchiveRequestFactory = updateCoursesViaZipArchiveRequestFactory;
            _manualCancelCoursesUpdateBackgroundService = manualCancelCoursesUpdateBackgroundService;
            _log = log;
        }

        /// <summary>
        /// Starts the update of the selected courses from the Internet. A hash of the request for courses is generated, which contains all the abstracts, then the request for courses is downloaded from the Internet locally.
        /// </summary>
        [HttpPost]
        [Route("start-update-via-internet")]
        public async Task<IActionResult> StartUpdateViaInternetAsync([FromBody] UpdateCoursesViaInternetModel model, CancellationToken cancellationToken)
        {
            try
            {
                // Both checks throw, so the catch block turns a missing client id or an empty
                // course list into a Success false response.
                if (string.IsNullOrWhiteSpace(model.ClientId))
                    throw new InvalidRequestDataException("Param [ClientId] is required");

                if (model.Courses == null || model.Courses.Length == 0)
                    throw new InvalidRequestDataException("Param [Courses] is required");

                // Validated before the payload is built, so a bad seed stops the request before
                // any work is done.
                var seed = FetchAndValidateSeed(model.Seed);

                // Produces the serialized body together with the zip password salt and timestamp
                // that are stored alongside it.
                var (requestBody, zipPasswordSalt, timestamp) = CoursesUpdateQueueItem.MakeSerializedRequestPayload(model.ClientId, model.ClientVersion, model.Courses);

                // Queued as NotStarted, with Seq taken from the shared
                // CoursesUpdateQueueItemSequence counter also used by the offline path.
                var entity = new CoursesUpdateQueueItem
                             {
                                 Request = requestBody,
                                 Timestamp = timestamp,
                                 ZipPasswordSalt = zipPasswordSalt,
                                 Courses = model.Courses,
                                 Status = CoursesUpdateQueueItemStatus.NotStarted,
                                 Seed = seed,
                                 Seq = CoursesUpdateQueueItemSequence.Increment(),
                                 UserLoginRequestUpdate = model.UserLoginRequestUpdate
                             };

                // The handler returns as soon as the item is stored, not when the update finishes.
                await _repository.AddAsync(entity, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }

            return Ok(new
                      {
                          Success = true
                      });
        }

        /// <summary>
        /// Returns request for <see cref="StartUpdateViaInternetAsync" />.
        /// </summary>
        [HttpPost]
        [Route("make-update-request")]
        public async Task<IActionResult> MakeUpdateRequestAsync([FromBody] UpdateCoursesViaInternetModel model, CancellationToken cancellationToken)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(model.ClientId))
                    throw new InvalidRequestDataException("Param [ClientId] is required");

                if (model.Courses == null || model.Courses.Length == 0)
                    throw new InvalidRequestDataException("Param [Courses] is required");

                // Builds the same payload as StartUpdateViaInternetAsync but keeps only the body;
                // salt and timestamp are discarded.
                var (requestBody, _, _) = CoursesUpdateQueueItem.MakeSerializedRequestPayload(model.ClientId, model.ClientVersion, model.Courses);
                // Nothing is stored; the caller gets only the value from the factory, returned as
                // RequestId. Unlike the start endpoint, no seed is required.
                var sendRequest = await _coursesUpdateRequestFactory.MakeAsync(requestBody, cancellationToken).ConfigureAwait(false);

                return Ok(new
                          {
                              RequestId = sendRequest,
                              Success = true
                          });
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }
        }

        /// <summary>
        /// Starts the update of the selected courses from the Internet based on the archive and the key.
        /// </summary>
        [HttpPost]
        [DisableRequestSizeLimit]
        [DisableFormValueModelBinding]
        [Route("upload-and-start-update-via-zip-archive")]
        public async Task<IActionResult> UploadAndStartUpdateViaZipArchiveAsync(CancellationToken cancellationToken)
        {
            // Model binding is off for this action, so the multipart body is read as a raw stream
            // by the factory.
            try
            {
                // The factory saves the archive into the downloads directory, reads the seed field
                // and sets ClientId and ZipPasswordSalt from the distribution id.
                var request = await _updateCoursesViaZipArchiveRequestFactory.MakeAsync(Request, cancellationToken);
                // Runs the same validation and queuing as the path-based endpoint below.
                await MakeAndSaveCoursesUpdateQueueItemAsync(request, cancellationToken);

                return Ok(new
                          {
                              Success = true
                          });
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }
        }

        /// <summary>
        /// Starts the update of the selected courses from the Internet based on the archive and the key.
        /// </summary>
        [HttpPost]
        [Route("start-update-via-zip-archive")]
        public async Task<IActionResult> StartUpdateViaZipArchiveAsync([FromBody] UpdateCoursesViaZipArchive model, CancellationToken cancellationToken)
        {
            try
            {
                // The caller supplies a server-side path, so it must resolve inside the downloads
                // directory before the archive is opened.
                if (!IsInsideDownloadsDirectory(model.ZipFilePath))
                    throw new InvalidRequestDataException("Param [ZipFilePath] is invalid");

                await MakeAndSaveCoursesUpdateQueueItemAsync(model, cancellationToken);

                return Ok(new
                          {
                              Success = true
                          });
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }
        }

        /// <summary>
        /// Query for a current courses update operation.
        /// </summary>
        [HttpPost]
        [Route("check-launched-operations")]
        public async Task<IActionResult> CheckLaunchedOperationsAsync(CancellationToken cancellationToken)
        {
            try
            {
                // A null result means no course update is recorded as launched.
                var courseUpdateLaunched = await _stateRepository.CourseUpdateLaunchedAsync(cancellationToken);

                // Only this idle reply includes a result field.
                if (courseUpdateLaunched == null)
                    return Ok(new
                              {
                                  result = true,
                                  inProgress = false
                              });

                // Lower-case field names, unlike the Success and ErrorCode fields the error branch
                // returns.
                return Ok(new
                          {
                              inProgress = courseUpdateLaunched.IsInProcess(),
                              success = courseUpdateLaunched.IsSuccessful(),
                              courses = courseUpdateLaunched.Courses,
                              seed = courseUpdateLaunched.Seed,
                              requestId = courseUpdateLaunched.Id,
                              error = courseUpdateLaunched.Error,
                              offline = courseUpdateLaunched.Request == "offline"
                          });
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }
        }

        /// <summary>
        /// Cancels the current update, if it exists.
        /// </summary>
        [HttpPost]
        [Route("cancel")]
        public IActionResult Cancel()
        {
            try
            {
                // Runs synchronously; the reply does not say whether an operation was actually
                // running.
                _manualCancelCoursesUpdateBackgroundService.CancelCurrentOperation();

                return Ok(new
                          {
                              Success = true
                          });
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }
        }

        /// <summary>
        /// Shared by both zip endpoints; validates the request, builds an Offline queue item, fills
        /// its course list from the archive itself and stores it.
        /// </summary>
        private async Task MakeAndSaveCoursesUpdateQueueItemAsync(UpdateCoursesViaZipArchive request, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(request.ClientId))
                throw new InvalidRequestDataException("Param [ClientId] is required");

            if (string.IsNullOrWhiteSpace(request.ZipPasswordSalt))
                throw new InvalidRequestDataException("Param [ZipPasswordSalt] is required");

            // An empty path passes IsInsideDownloadsDirectory and is rejected here instead.
            if (string.IsNullOrWhiteSpace(request.ZipFilePath))
                throw new InvalidRequestDataException("Param [ZipFilePath] is required");

            var seed = FetchAndValidateSeed(request.Seed);

            // Has no serialized request; the client id is kept in Response and the timestamp is
            // the current UTC time.
            var entity = new CoursesUpdateQueueItem
            {
                Request = "offline",
                Timestamp = DateTime.UtcNow,
                ZipFilePath = request.ZipFilePath,
                ZipPasswordSalt = request.ZipPasswordSalt,
                Response = new CourseDownloadRequestResponse
                {
                    ClientId = request.ClientId
                },
                Status = CoursesUpdateQueueItemStatus.Offline,
                Seed = seed,
                Seq = CoursesUpdateQueueItemSequence.Increment()
            };

            // The provider receives the whole entity, so ZipFilePath and ZipPasswordSalt must
            // already be set before this call.
            var (coursesEmbeddedToArchive, zipValid) = _coursesFromZipProvider.FetchCoursesNamesAndValidContentOrNot(entity);

            // An invalid archive throws before anything is stored, leaving the repository
            // unchanged.
            if (!zipValid)
                throw new ArchiveContentsWrongException();

            // Courses come from the archive contents, not from the request.
            entity.Courses = coursesEmbeddedToArchive;

            await _repository.AddAsync(entity, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Resolves both paths to absolute form and accepts the file only if its path relative to
        /// the downloads directory stays strictly below it. For example, with a downloads directory
        /// of /data/dl, the path /data/dl/a.zip gives "a.zip" and is accepted, while
        /// /data/dl/../x.zip normalizes to /data/x.zip, gives "../x.zip" and is rejected.
        /// </summary>
        private bool IsInsideDownloadsDirectory(string? filePath)
        {
            // An empty path passes here so that MakeAndSaveCoursesUpdateQueueItemAsync can report
            // it as a missing parameter.
            if (string.IsNullOrWhiteSpace(filePath))
                return true;

            var configuration = HttpContext.RequestServices.GetRequiredService<ISubConfiguration>();
            // An empty setting falls back to the process's current directory.
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(configuration.DownloadsDirPath) ? "." : configuration.DownloadsDirPath);
            // A relative input is resolved against the current directory, and ".." segments are
            // collapsed here.
            var fullPath = Path.GetFullPath(filePath);
            var relative = Path.GetRelativePath(baseDir, fullPath);

            // "." rejects the directory itself. The separator is included in the prefix tests so a
            // name like "..a.zip" directly inside the folder is still allowed. A rooted result
            // appears when the two paths share no common root, as on different drives.
            return relative != "."
                   && relative != ".."
                   && !relative.StartsWith(".." + Path.DirectorySeparatorChar)
                   && !relative.StartsWith(".." + Path.AltDirectorySeparatorChar)
                   && !Path.IsPathRooted(relative);
        }

        private static Guid FetchAndValidateSeed(string? seedStr)
        {
            // Null, unparsable and all-zero values all give the same required-parameter error.
            if (!Guid.TryParse(seedStr, out var seed) || seed == Guid.Empty)
            {
                throw new InvalidRequestDataException("Param [Seed] is required");
            }

            return seed;
        }
    }
}
