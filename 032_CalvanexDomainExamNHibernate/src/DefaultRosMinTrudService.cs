/*
 * Builds an XML registry package from exam attempts for one company, and either keeps the package
 * for download or queues it as an event to be sent; it can also queue a pull request for a
 * protocol. Make and Push share one pipeline in Do. Do loads the company, the attempt registry
 * items for the requested attempt IDs, and the exam-area and citizenship lookups. MakeFile then
 * writes the XML and adds the IDs of written attempts to the filter, and Do updates the attempt
 * repository with the protocol number. Make returns a bare file name that OpenSourcesStream
 * resolves later, while Push and Pull save an async operation and an event in the same unit of
 * work.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using Calvanex.Domain.LearningCenter.Repositories.Implementations;

    using JALNOTIX.Core.Data;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Calvanex.Domain.Catalogue.Catalogue;
    using Calvanex.Domain.Catalogue.Entities.Pseudo;
    using Calvanex.Domain.Exam.NHibernate.Repositories;
    using LearningCenter.Entities;
    using Repositories.Implementations;
    using ServiceStack.Text;
    using Schema;
    using System.Text.RegularExpressions;
    using Calvanex.Domain.Exam.Entities;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Properties;

    public class DefaultRosMinTrudService : IRosMinTrudService
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly IRepository<Company, int> _companyRepository;

        private readonly IExamAreasListProvider _examAreasListProvider;

        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<AttemptRegistryItem, AttemptRegistryItemFilter>
            _disconnectedAttemptRegistryItemRepository;

        private readonly IDisconnectedExamAttemptSchemaRepository _attemptRepository;

        private readonly IRepository<AsyncOperationSchema, Guid> _asyncOperationsRepository;

        private readonly IRepository<EventSchema, int> _eventsRepository;

        private readonly IRosMinTrudApiKeyService _rosMinTrudApiKeyService;

        private readonly ICitizenshipListProvider _citizenshipListProvider;

        /// <summary>
        /// Captures the digits after the "ОТ" prefix as learnProgramId. The whole match is also the
        /// key looked up among exam-area codes, so "ОТ.12" yields the id 12 and the key "ОТ.12".
        /// </summary>
        private readonly Regex _learnProgramIdRegex = new Regex("ОТ.(?<learnProgramId>\\d+)", RegexOptions.Compiled);

        /// <summary>
        /// Static, so the directory check-and-create is serialized across all instances of the
        /// service, not just within one.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Folder for packages built by Make; OpenSourcesStream reads files only from here.
        /// </summary>
        private readonly string _packagesTempDir;

        /// <summary>
        /// Folder for packages whose full path Push and Pull place in event payloads.
        /// </summary>
        private readonly string _packagesTempDirForEventStore;

        public DefaultRosMinTrudService(IUnitOfWorkFactory unitOfWorkFactory,
            IRepository<Company, int> companyRepository,
            IExamAreasListProvider examAreasListProvider,
            IReadOnlyDisconnectedEntityRepositoryWithParams<AttemptRegistryItem, AttemptRegistryItemFilter>
                disconnectedAttemptRegistryItemRepository,
            IDisconnectedExamAttemptSchemaRepository attemptRepository,
            IRepository<AsyncOperationSchema, Guid> asyncOperationsRepository,
            IRepository<EventSchema, int> eventsRepository,
            IRosMinTrudApiKeyService rosMinTrudApiKeyService,
            ICitizenshipListProvider citizenshipListProvider)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _companyRepository = companyRepository;
            _examAreasListProvider = examAreasListProvider;
            _disconnectedAttemptRegistryItemRepository = disconnectedAttemptRegistryItemRepository;
            // Both folders sit under the system temp path, the second nested inside an "events"
            // folder, so packages from Make and from Push never share a directory.
            _packagesTempDir = Path.Combine(Path.GetTempPath(), "OSH_packages_for_register");
            _packagesTempDirForEventStore = Path.Combine(Path.GetTempPath(), "events", "OSH_packages_for_register");
            _attemptRepository = attemptRepository;
            _asyncOperationsRepository = asyncOperationsRepository;
            _eventsRepository = eventsRepository;
            _rosMinTrudApiKeyService = rosMinTrudApiKeyService;
            _citizenshipListProvider = citizenshipListProvider;
        }

        /// <summary>
        /// Returns the package name plus counts and per-item error messages. The unit of work is
        /// committed after Do, so Do's repository writes are committed together with the build.
        /// </summary>
        public OccupationalSafetyAndHealthPackageMakeResult Make(OccupationalSafetyAndHealthPackageParams @params, ExamAttemptSchemaRepositoryParams examAttemptFilter, string protocolNumber)
        {
            EnsurePackagesTempDirExists();

            // A new GUID per call gives each package a unique name, so the append-mode writer in
            // MakeFile always starts from an empty file.
            var path = Path.Combine(_packagesTempDir, $"Register-package-{Guid.NewGuid()}.xml");
            var result = new OccupationalSafetyAndHealthPackageMakeResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                Do(@params, examAttemptFilter, protocolNumber, path, result);
                unitOfWork.Commit();
            }

            result.Path = Path.GetFileName(path); // возвращаем только Id пакета реестра для дальнейшего поиска пакета

            return result;
        }

        /// <summary>
        /// Works like Make, but writes the package to the event-store folder and then queues it. An
        /// async operation record and a PushRosMinTrudPackage event are saved in the same unit of
        /// work. The result carries the new AsyncOperationId, and its Path is not set here.
        /// </summary>
        public OccupationalSafetyAndHealthPackageMakeResult Push(OccupationalSafetyAndHealthPackageParams @params, ExamAttemptSchemaRepositoryParams examAttemptFilter, string protocolNumber)
        {
            EnsurePackagesTempDirForEventStoreExists();

            var path = Path.Combine(_packagesTempDirForEventStore, $"Register-package-{Guid.NewGuid()}.xml");
            var result = new OccupationalSafetyAndHealthPackageMakeResult() { AsyncOperationId = Guid.NewGuid() };

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                Do(@params, examAttemptFilter, protocolNumber, path, result);
                
                // When every item was rejected, the empty package is deleted and the method
                // returns before Commit, so no operation or event is saved; the result still holds
                // the error messages.
                if (result.SuccessfullyIncludedCount == 0)
                {
                    DeleteFile(path);
                    return result;
                }

                _asyncOperationsRepository.Save(new AsyncOperationSchema
                {
                    Id = result.AsyncOperationId,
                    CreatedBy = DateTime.Now,
                    IsStarted = true,
                }, true, false);

                // The payload holds the full path of the package, whose file sits in the
                // event-store folder that OpenSourcesStream does not read. It also carries the
                // URL, the timeout and the company's encrypted API key.
                _eventsRepository.Save(EventSchema.Create(EventType.PushRosMinTrudPackage, new
                    {
                        result.AsyncOperationId,
                        NodeName = FetchNodeName(),
                        TimeoutInMilliseconds = Settings.Default.SendRosMinTrudTimeoutInMilliseconds,
                        Url = Settings.Default.RosMinTrudUrl,
                        Path = path,
                        EncryptedApiKey = _rosMinTrudApiKeyService.GetEncryptedApiKey(@params.CompanyId)
                    },
                    null
                ), true, false);

                unitOfWork.Commit();
            }

            return result;
        }

        /// <summary>
        /// Writes no file: it only reserves a fresh path in the event-store folder and puts it in
        /// the event payload, along with the node id, pull URL, timeout, encrypted API key and
        /// protocol number. The returned id is the one saved in both the operation record and the
        /// event.
        /// </summary>
        public Guid Pull(int companyId, string protocolNumber)
        {
            EnsurePackagesTempDirForEventStoreExists();

            var path = Path.Combine(_packagesTempDirForEventStore, $"Register-package-{Guid.NewGuid()}.xml");

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var asyncOperationId = Guid.NewGuid();
                
                _asyncOperationsRepository.Save(new AsyncOperationSchema
                {
                    Id = asyncOperationId,
                    CreatedBy = DateTime.Now,
                    IsStarted = true,
                }, true, false);
                
                var @event = EventSchema.Create(
                    EventType.PullRosMinTrudPackage,
                    new
                    {
                        AsyncOperationId = asyncOperationId,
                        NodeId = PContext.ExecutingModule.Context.NodeData.Id,
                        TimeoutInMilliseconds = Settings.Default.PullRosMinTrudTimeoutInMilliseconds,
                        Url = Settings.Default.PullRosMinTrudUrl,
                        Path = path,
                        EncryptedApiKey = _rosMinTrudApiKeyService.GetEncryptedApiKey(companyId),
                        ProtocolNumber = protocolNumber
                    },
                    null);

                _eventsRepository.Save(@event, true, false);

                unitOfWork.Commit();

                return asyncOperationId;
            }
        }

        /// <summary>
        /// Opens a package produced by Make for shared reading; the caller owns the returned stream
        /// and must dispose it.
        /// </summary>
        public Stream OpenSourcesStream(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentException("filename");
            }

            // Path.GetFileName drops any directory part, so "sub/Register-package-x.xml" is looked
            // up as "Register-package-x.xml" inside the package folder.
            var path = Path.Combine(_packagesTempDir, Path.GetFileName(filename));

            if (!File.Exists(path))
            {
                // A missing file raises FileNotFoundException carrying the resolved path; a null
                // or blank name has already raised ArgumentException above.
                throw new FileNotFoundException("File not found ", path);
            }

            return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Make calls this before building each package, so the writer in MakeFile always has a
        /// folder to write into.
        /// </summary>
        private void EnsurePackagesTempDirExists()
        {
            lock (_lock)
            {
                if (!Directory.Exists(_packagesTempDir)) Directory.CreateDirectory(_packagesTempDir);
            }
        }

        private void EnsurePackagesTempDirForEventStoreExists()
        {
            lock (_lock)
            {
                if (!Directory.Exists(_packagesTempDirForEventStore)) Directory.CreateDirectory(_packagesTempDirForEventStore);
            }
        }

        /// <summary>
        /// Throws when the company does not exist. The exam-area and citizenship lists become
        /// dictionaries keyed by code, and ToDictionary throws if a provider returns the same code
        /// twice. MakeFile must run before the repository update, because MakeFile is what adds the
        /// written attempt IDs to examAttemptFilter.Attempts.
        /// </summary>
        private Company Do(OccupationalSafetyAndHealthPackageParams @params, ExamAttemptSchemaRepositoryParams examAttemptFilter, string protocolNumber, string path, OccupationalSafetyAndHealthPackageMakeResult result)
        {
            var organization = _companyRepository.FirstOrDefault(c => c.Id == @params.CompanyId);

            if (organization == null)
            {
                throw new Exception($"Company [{@params.CompanyId}] does not exists.");
            }

            // Only the attempts named in params are loaded; AttemptIds must not be null, since
            // ToArray is called on it.
            var attemptRegistryItemFilter = new AttemptRegistryItemFilter
            {
                AttemptIds = @params.AttemptIds.ToArray()
            };

            var entities = _disconnectedAttemptRegistryItemRepository.GetAll(attemptRegistryItemFilter);

            var examAreasMapByCode = _examAreasListProvider.GetAreas().ToDictionary(e => e.Code);
            var citizenshipsMapByCode = _citizenshipListProvider.GetCitizenships().ToDictionary(c => c.Code, c => c.Name);

            MakeFile(path, organization, entities, protocolNumber, examAreasMapByCode, citizenshipsMapByCode, examAttemptFilter, result);
            
            // The flag is set on the caller's filter object itself, so it stays set there after Do
            // returns.
            examAttemptFilter.OnlyAttmeptsWithEmploueesWithCompany = true;
            _attemptRepository.Update(examAttemptFilter, protocolNumber);

            return organization;
        }

        /// <summary>
        /// Writes the XML declaration and root start tag as text, then one RegistryRecord element
        /// per valid item and program pair, then the closing tag. An item gets one error message
        /// when a required field is missing. It gets another error for each matched code not found
        /// in examAreasMapByCode, while its other codes still produce records.
        /// SuccessfullyIncludedCount therefore counts records, not items.
        /// </summary>
        private void MakeFile(string path, Company organization, ICollection<AttemptRegistryItem> entities, string protocolNumber, IDictionary<string, ExamAreaEntry> examAreasMapByCode, IDictionary<string, string> citizenshipsMapByCode, ExamAttemptSchemaRepositoryParams examAttemptFilter, OccupationalSafetyAndHealthPackageMakeResult result)
        {
            // UTF8Encoding(false) writes no byte order mark ahead of the utf-8 declaration that
            // follows.
            using (var fs = new StreamWriter(path, true, new System.Text.UTF8Encoding(false)))
            {
                fs.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                fs.WriteLine(
                    @"<RegistrySet xsi:noNamespaceSchemaLocation=""schema.xsd"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">");

                // Built once and added to every record. LINQ to XML clones an element that already
                // has a parent, so each record gets its own copy.
                var organizationElement = MakeOrganizationElement(organization);

                foreach (var entity in entities)
                {
                    // An empty or unknown citizenship code leaves CitizenshipName empty. The name
                    // is written for foreign workers and shown in error messages.
                    if (!string.IsNullOrEmpty(entity.Citizenship) && citizenshipsMapByCode.TryGetValue(entity.Citizenship, out var citizenshipName))
                    {
                        entity.CitizenshipName = citizenshipName;
                    }
                    else
                    {
                        entity.CitizenshipName = string.Empty;
                    }

                    // && binds tighter than ||, so a missing SNILS fails only when the worker
                    // counts as domestic or has no identification number. Example: citizenship KZ,
                    // no SNILS and an identification number present passes this check. The other
                    // fields, the protocol number and an ExamAreas text containing "ОТ." are
                    // required for every item.
                    if (string.IsNullOrWhiteSpace(entity.Snils) && (IsNotForeignEmployee(entity.Citizenship) || string.IsNullOrWhiteSpace(entity.IdentificationNumber)) ||
                        string.IsNullOrWhiteSpace(entity.Positions) ||
                        string.IsNullOrWhiteSpace(entity.CompanyINN) ||
                        string.IsNullOrWhiteSpace(entity.CompanyName) ||
                        string.IsNullOrWhiteSpace(protocolNumber) ||
                        string.IsNullOrWhiteSpace(entity.ExamAreas) ||
                        !entity.ExamAreas.Contains("ОТ."))
                    {
                        result.Messages.Add(MakeError(entity));
                        continue;
                    }

                    var learnProgramMatches = _learnProgramIdRegex.Matches(entity.ExamAreas);

                    if (learnProgramMatches.Count == 0)
                    {
                        result.Messages.Add(MakeError(entity));
                        continue;
                    }

                    // Each program code gives its own record. ExamAreas holding both "ОТ.12" and
                    // "ОТ.7", when both are known, writes two records and adds the item's Id to
                    // examAttemptFilter.Attempts twice.
                    foreach (Match match in learnProgramMatches)
                    {
                        if (!match.Success || examAreasMapByCode.ContainsKey(match.Value) == false)
                        {
                            result.Messages.Add(MakeError(entity));
                            continue;
                        }

                        var learnProgramId = match.Groups["learnProgramId"].Value;
                        var learnProgram = examAreasMapByCode[match.Value];

                        var registryRecord = new XElement("RegistryRecord");

                        var workerElement = new XElement("Worker");
                        workerElement.Add(new XElement("LastName", entity.Surname));
                        workerElement.Add(new XElement("FirstName", entity.Name));
                        workerElement.Add(new XElement("MiddleName", entity.ThirdName));

                        // A blank SNILS that passed the check above means a foreign worker with an
                        // identification number, which is written as ForeignSnils together with
                        // the citizenship name.
                        if (string.IsNullOrWhiteSpace(entity.Snils))
                        {
                            workerElement.Add(new XElement("IsForeignSnils", true));
                            workerElement.Add(new XElement("ForeignSnils", entity.IdentificationNumber));
                            workerElement.Add(new XElement("Citizenship", entity.CitizenshipName));
                            
                        }
                        else
                        {
                            workerElement.Add(new XElement("Snils", entity.Snils));
                        }

                        workerElement.Add(new XElement("Position", entity.Positions));
                        workerElement.Add(new XElement("EmployerInn", entity.CompanyINN));
                        workerElement.Add(new XElement("EmployerTitle", entity.CompanyName));
                        registryRecord.Add(workerElement);

                        registryRecord.Add(organizationElement);

                        // isPassed is written as the literal "True" or "False", and Date as
                        // yyyy-MM-dd from FinishTime. LearnProgramTitle comes from the matched
                        // exam area.
                        var examElement = new XElement("Test",
                            new XAttribute("isPassed", entity.IsPassed ? "True" : "False"),
                            new XAttribute("learnProgramId", learnProgramId),
                            new XElement("Date", entity.FinishTime.ToString("yyyy-MM-dd")),
                            new XElement("ProtocolNumber", protocolNumber),
                            new XElement("LearnProgramTitle", learnProgram.Name)
                        );

                        registryRecord.Add(examElement);
                        
                        // Only items that reach a record are added for the later repository
                        // update; rejected items are left out.
                        examAttemptFilter.Attempts.Add(entity.Id);

                        fs.WriteLine(registryRecord);

                        result.SuccessfullyIncludedCount++;
                    }
                }

                fs.WriteLine(@"</RegistrySet>");
            }
        }

        /// <summary>
        /// Any exception is swallowed, so Push still returns its result when the file cannot be
        /// deleted.
        /// </summary>
        private static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private static XElement MakeOrganizationElement(Company organization)
        {
            return new XElement("Organization",
                new XElement("Inn", organization.INN),
                new XElement("Title", organization.Name));
        }

        /// <summary>
        /// Fills each missing field with the localized NotFilled text. The identifier field follows
        /// the same rule as the check in MakeFile: SNILS when present, otherwise the identification
        /// number plus citizenship name for a foreign worker who has one, otherwise NotFilled.
        /// </summary>
        private static MessageData MakeError(AttemptRegistryItem item)
        {
            return new MessageData
            {
                Fullname = item.FetchFullname(),
                ExamAreas = string.Join(", ", DeserializeExamAreas(item.ExamAreas)),
                FinishTime = item.FinishTime.ToString("dd.MM.yyyy HH:mm:ss"),
                SnilsOrForeignSnils = string.IsNullOrWhiteSpace(item.Snils) 
                    ? (IsNotForeignEmployee(item.Citizenship) || string.IsNullOrWhiteSpace(item.IdentificationNumber) ? global::Calvanex.I18N.Calvanex.Shared.NotFilled : item.IdentificationNumber + " " + item.CitizenshipName)
                    : item.Snils,
                CompanyINN = !string.IsNullOrWhiteSpace(item.CompanyINN) ? item.CompanyINN : global::Calvanex.I18N.Calvanex.Shared.NotFilled,
                CompanyName = !string.IsNullOrWhiteSpace(item.CompanyName) ? item.CompanyName : global::Calvanex.I18N.Calvanex.Shared.NotFilled,
                Positions = !string.IsNullOrWhiteSpace(item.Positions) ? item.Positions : global::Calvanex.I18N.Calvanex.Shared.NotFilled,
            };
        }

        /// <summary>
        /// ExamAreas holds a JSON array of strings, so '["ОТ.12","ОТ.7"]' shows as "ОТ.12, ОТ.7" in
        /// MakeError. Null or blank input gives an empty sequence.
        /// </summary>
        public static IEnumerable<string> DeserializeExamAreas(string examAreas)
        {
            return !string.IsNullOrWhiteSpace(examAreas) ? JsonSerializer.DeserializeFromString<IEnumerable<string>>(examAreas) : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Push puts this name in its event payload, while Pull sends the node id instead.
        /// </summary>
        private static string FetchNodeName()
        {
            return NodeData.GetSchemaNameBy(PContext.ExecutingModule.Context.NodeData, PContext.ExecutingModule.Context.Name);
        }

        /// <summary>
        /// A blank citizenship counts as domestic, as does "RU" in any letter case; every other
        /// value is treated as foreign.
        /// </summary>
        private static bool IsNotForeignEmployee(string citizenship)
        {
            return string.IsNullOrWhiteSpace(citizenship) || string.Equals(citizenship, "RU", StringComparison.OrdinalIgnoreCase);
        }
    }
}
