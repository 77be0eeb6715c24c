/*
 * Seeds a fresh database for the briefing module and installs or replaces briefing, instruction
 * and incident packages found in fixed folders. Initialize first runs raw PostgreSQL statements
 * for indexes, composite keys, reporting views and extra columns. It then saves users, a default
 * subdivision, instructions, adverts, briefings, a test worker, a PIN terminal, journals,
 * schedules and settings inside one write unit of work, and generates files afterwards. Briefing
 * installation and both update paths share a JSON file in the data directory that maps each
 * briefing's UniqueId to the instruction codes its questions use. That map lets instructions that
 * arrive without questions be filled later from briefing packages. UpdateBriefings and
 * UpdateInstructions copy packages in from an update folder, install them through the same
 * loaders, deactivate older active rows with the same identity and return old-to-new pairs.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Calvanex.Briefing.Domain.DataServices;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Briefing.Domain.Repositories.Interfaces;
using Calvanex.Briefing.Domain.Repositories.Params;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Incidents;
using Calvanex.Briefing.Instructions;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Domain;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.I18N.Briefing;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.Text;
using BriefingTexts = Calvanex.I18N.Briefing.Briefing;
using Advert = Calvanex.Briefing.Domain.Entities.Advert;
using Instruction = Calvanex.Briefing.Domain.Entities.Instruction;
using Data = JALNOTIX.Core.Data;
using Logging = JALNOTIX.Core.Logging;
namespace Calvanex.Briefing.Domain
{
    using Calvanex.Configuration;

    /// <summary>
    /// Serves both first-time setup and later package updates: the initializer members build
    /// structure and seed data, while UpdateBriefings and UpdateInstructions replace installed
    /// packages from the update folders.
    /// </summary>
    public class BriefingSchemaInitializer: ISchemaInitializer, IBriefingSchemaUpdater
    {
        /// <summary>
        /// Shared logger for every install and update progress message in this class.
        /// </summary>
        private static readonly log4net.ILog _log = Logging.Log.CreateLogger("schema");
        /// <summary>
        /// Questions per ticket for a briefing whose package has no questionsCount parameter, or
        /// one that does not parse as an integer.
        /// </summary>
        public const int DefaultQuestionsLimit = 10;
        
        /// <summary>
        /// Read only once, after the unit of work in Initialize, to build the FileGenerator from
        /// the module's context and plugins.
        /// </summary>
        private readonly CalvanexModule _module;

        public BriefingSchemaInitializer(CalvanexModule module)
        {
            _module = module;
        }

        /// <summary>
        /// Creates the global administrator, one instructor and the default subdivision the
        /// instructor is assigned to. Later steps depend on this subdivision: InitializeTestData
        /// needs at least one subdivision, InitializeTerminal looks it up by its localized default
        /// name, and Initialize stores its Id in the configuration.
        /// </summary>
        protected virtual void InitializeSystem(IRepository<SystemUser, int> systemUserRepo, IRepository<Subdivision, int> subdivisionRepo)
        {
            // The administrator is global and is not linked to any subdivision.
            systemUserRepo.Save(new SystemUser
            {
                Login = "sys",
                Password = "123",
                IsLoginAllowed = true,
                IsGlobal = true,
                Role = SystemUserRole.Administrator
            });
 
            // The name comes from the localized texts, and InitializeTerminal finds this
            // subdivision by that same text.
            var defaultSubdivision = new Subdivision { Name = BriefingTexts.DefaultSubdivisionName };

            // Unlike the administrator, the instructor is limited to the default subdivision
            // through its Subdivisions collection.
            var teacher = new SystemUser
            {
                Login = "teacher",
                Password = "123",
                IsLoginAllowed = true,
                IsGlobal = false,
                Role = SystemUserRole.Instructor,
                Subdivisions = new Collection<Subdivision> { defaultSubdivision }
            };

            // The subdivision is saved before the instructor that references it, so the link
            // points to a persisted row.
            subdivisionRepo.Save(defaultSubdivision);
            systemUserRepo.Save(teacher);
        }

        /// <summary>
        /// Installs every .ebp package at the top level of the briefings folder; subfolders are not
        /// scanned. Both log messages use the file count, so the second one reports files found
        /// rather than briefings saved, because files without a profession or with a repeated
        /// UniqueId add no new briefing.
        /// </summary>
        protected IList<Entities.Briefing> InitializeBriefings(
            IRepository<Entities.Briefing, int> briefingrepo,
            IRepository<Instruction, int> instructionrepo,
            IRepository<Profession, int> professionRepo, out ICollection<ProfessionBriefingReference> updatedRefs)
        {
            var briefingFiles = Directory.GetFiles(BriefingPaths.Briefings, "*.ebp", SearchOption.TopDirectoryOnly);
            _log.InfoFormat("Installing {0} briefings", briefingFiles.Length);
            var InitBriefings = InitializeBriefings(briefingFiles, briefingrepo, instructionrepo, professionRepo,
                out updatedRefs);
            _log.InfoFormat("{0} briefings installed successfully", briefingFiles.Length);
            return InitBriefings;
        }

        /// <summary>
        /// Core briefing installer shared by first setup and UpdateBriefings. For each package it
        /// resolves a UniqueId, finds or creates the profession, saves one Briefing per distinct
        /// UniqueId and collects a profession link with its period. It also fills questions into
        /// instructions that still have none. The instruction-code map is loaded first and written
        /// back last, and updatedRefs hands the collected links to the caller for insertion.
        /// </summary>
        protected virtual IList<Entities.Briefing> InitializeBriefings(IEnumerable<string> files,
            IRepository<Entities.Briefing, int> briefingrepo,
            IRepository<Instruction, int> instructionrepo,
            IRepository<Profession, int> professionRepo,
            out ICollection<ProfessionBriefingReference> updatedRefs)
        {
            // Packages are read without decryption, and the question writer gets its own instance
            // of the same service.
            var cryptoService = new NoEncryptionCryptoService();
            var result = new List<Entities.Briefing>();
            var refs = new List<ProfessionBriefingReference>();
            // Instruction codes already handled in this run. They are passed to
            // UpdateInstructionQuestions so that the first briefing in file order supplies
            // questions for a given code and later briefings skip that code.
            var newInstructionIds = new List<string>();
            var instrucitonService = new InstructionQuestionWriterService(new NoEncryptionCryptoService());
            var briefingContentStore = new DefaultBriefingWithStreamingContentStore();

            // This is the same file that GetDataForUpdateInstructions checks for, and whether it
            // exists there decides if briefings are rescanned to rebuild the map.
            var briefingToInstructionMapPath = Path.Combine(PlatformPaths.Default.Data, "briefingToInstructionRefMap.json");

            Dictionary<Guid, List<String>> briefingToInstructionRefMap = null;

            // Without the file the map starts empty, and the file is created at the end of this
            // method.
            if (File.Exists(briefingToInstructionMapPath))
            {
                var json = File.ReadAllText(briefingToInstructionMapPath);
                briefingToInstructionRefMap = JsonSerializer.DeserializeFromString<Dictionary<Guid, List<String>>>(json);
            }
            else
            {
                briefingToInstructionRefMap = new Dictionary<Guid, List<string>>();
            }

            // The reader and facade are disposed per file, including files left early through
            // continue.
            foreach (var file in files)
            {
                using (var reader = new EcpCoursePackageReader(file, cryptoService))
                using (var briefing = new EbpBriefingFacade(reader))
                {

                    Guid learningMaterialId;
                    // A parseable Guid in the briefing-with-unique-persistent-id parameter wins.
                    // Otherwise the UniqueId is the 16-byte MD5 hash of the trimmed name, turned
                    // into a Guid. The fallback is deterministic: a later package with the same
                    // trimmed name gets the same UniqueId, so UpdateBriefings treats it as a
                    // replacement. Two files in one run named "Work at height" and " Work at
                    // height " collapse into one briefing.
                    if (!briefing.MaterialInfo.Params.TryGetValue("briefing-with-unique-persistent-id", out var idStr) ||
                        !Guid.TryParse(idStr, out learningMaterialId))
                    {
                        learningMaterialId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(briefing.MaterialInfo.Name.Trim())));
                    }

                    // A package without a profession parameter is skipped completely: nothing is
                    // saved for it and it does not enter the map.
                    if (!briefing.MaterialInfo.Params.TryGetValue("profession", out var professionName))
                        continue;

                    // Matching ignores case and surrounding spaces, so " Welder" finds an existing
                    // "welder". A new profession keeps the untrimmed text and is locked, and Save
                    // runs for found professions as well.
                    var professionNameToCompare = professionName.Trim().ToLower();
                    var profession = professionRepo.FirstOrDefault(p => p.Name.Trim().ToLower() == professionNameToCompare) ??
                        new Profession { Name = professionName, IsLocked = true };
                    professionRepo.Save(profession);

                    // A missing or non-numeric questionsCount falls back to DefaultQuestionsLimit;
                    // for example, "ten" yields 10.
                    if (!briefing.MaterialInfo.Params.TryGetValue("questionsCount", out var count) ||
                        !int.TryParse(count, out var questionsCount))
                        questionsCount = DefaultQuestionsLimit;

                    // When the parameter is absent, the code is an empty string rather than null.
                    if (!briefing.MaterialInfo.Params.TryGetValue("code", out var code))
                        code = string.Empty;

                    // briefingPeriod is parsed the same way, with
                    // DefaultBriefingApplication.DefaultBriefingPeriod as the fallback; the value
                    // is stored on the profession link, not on the briefing.
                    if (!briefing.MaterialInfo.Params.TryGetValue("briefingPeriod", out var periodStr) ||
                        !int.TryParse(periodStr, out var period))
                        period = DefaultBriefingApplication.DefaultBriefingPeriod;

                    // Path holds only the file name, and readers later combine it with the
                    // briefings folder, as UpdateOldInstruction does.
                    var briefingEntity = new Entities.Briefing
                    {
                        Name = briefing.MaterialInfo.Name.Trim(),
                        UniqueId = learningMaterialId,
                        Path = Path.GetFileName(file),
                        QuestionsInTicket = questionsCount,
                        Code = code,
                        IsLocked = true,
                        Professions = new List<Profession>() { profession }
                    };

                    // The distinct instruction codes referenced by this package's questions,
                    // recorded in the map under the briefing's UniqueId.
                    var instructionIdsList = briefing.Questions.ToList().Select(x => x.InstructionCode).Distinct().ToList();

                    // Only the first file in this run with a given UniqueId creates a briefing;
                    // later files with that UniqueId take the else branch and only add their
                    // profession.
                    if (result.All(b => b.UniqueId != learningMaterialId))
                    {
                        briefingrepo.Save(briefingEntity);
                        result.Add(briefingEntity);
                        // Only zip-based packages go through the streaming content store. Its
                        // result sets HasStreamingContent, and when a heading list is present as
                        // well, the headings are kept on the entity as a JSON string.
                        if (briefing.MaterialInfo.FileExtension == FileExtension.Zip)
                        {
                            var storeResult = briefingContentStore.Store(briefingEntity);
                            briefingEntity.HasStreamingContent = storeResult.HasStreamingContent;
                            if (storeResult.HasStreamingContent && storeResult.HasHeadingList)
                            {
                                briefingEntity.StreamingHeadingList = JsonSerializer.SerializeToString(storeResult.HeadingList);
                            }
                        }

                        // Uses the Id the entity holds after the Save at the top of this branch.
                        // The link is only collected here; the caller inserts it.
                        refs.Add(new ProfessionBriefingReference { ProfessionId = profession.Id, BriefingId = briefingEntity.Id, Period = period});

                        // Adds or replaces the entry, so after this step the map holds this
                        // package's codes for its UniqueId, even when an earlier run recorded
                        // different ones.
                        if (!briefingToInstructionRefMap.ContainsKey(learningMaterialId))
                        {
                            briefingToInstructionRefMap.Add(briefingEntity.UniqueId, instructionIdsList);
                        }
                        else
                        {
                            briefingToInstructionRefMap[learningMaterialId] = instructionIdsList;
                        }

                        // UpdateInstructionQuestions returns every code it grouped, whether or not
                        // a matching instruction was found, so all of those codes are skipped for
                        // later briefings in this run.
                        newInstructionIds.AddRange(UpdateInstructionQuestions(instrucitonService, instructionrepo, briefing.Questions.ToList(), newInstructionIds));

                        _log.InfoFormat("{0} - installed", file);
                    }
                    else
                    {
                        // This UniqueId was already seen in this run. The first entity is reused,
                        // and the new profession is attached with its own period unless a
                        // profession with that Id is already linked.
                        var briefingWithTheSameUid = result.First(b => b.UniqueId == learningMaterialId);

                        if (briefingWithTheSameUid.Professions.ToList().All(p => p.Id != profession.Id))
                        {
                            briefingWithTheSameUid.Professions.Add(profession);
                            refs.Add(new ProfessionBriefingReference{
                                ProfessionId = profession.Id,
                                BriefingId = briefingWithTheSameUid.Id,
                                Period = period
                            });
                        }
                    }
                }
            }

            // Callers receive every link collected above, including links added for repeated
            // UniqueIds.
            updatedRefs = refs;
            // Runs after all packages are saved so that briefings from this run can supply
            // questions. It may add or remove map entries, which is why the map is written only
            // afterwards.
            UpdateOldInstruction(instrucitonService, cryptoService, briefingrepo, instructionrepo, briefingToInstructionRefMap, result);

            // Overwrites the map file with the whole dictionary, including entries loaded from the
            // previous file that this run did not touch.
            File.WriteAllText(briefingToInstructionMapPath, JsonSerializer.SerializeToString<Dictionary<Guid, List<String>>>(briefingToInstructionRefMap));
            return result;
        }

        /// <summary>
        /// Updates instruction questions
        /// </summary>
        /// <returns>Codes of the instructions whose questions were processed</returns>
        List<string> UpdateInstructionQuestions(InstructionQuestionWriterService service, IRepository<Instruction, int> instructionRepo,
            IList<BriefingQuestion> questions, List<string> excludeInstructions)
        {
            // Drops questions whose code is in excludeInstructions, then groups the rest by
            // instruction code. For example, questions coded A, A and B with exclusion {B} give
            // one group, A, holding two questions.
            var questionsForUpdate = questions.Where(x => !excludeInstructions.Contains(x.InstructionCode))
                .GroupBy(e => e.InstructionCode)
                .ToDictionary(
                    k => k.Key,
                    g => g.ToList());

            foreach (var q in questionsForUpdate)
            {

                //Заполняются только вопросы к новым инструкциям (то есть двум уже существующим)
                var instr = instructionRepo.Where(x => x.Number == q.Key && x.IsActive && x.IsLocked && x.QuestionsCount == 0)
                    .FirstOrDefault();
                // Only an active, locked instruction with this number and zero questions
                // qualifies, so instructions that already have questions are not overwritten here.
                // The stored count equals the group size.
                if (instr != null)
                {
                    service.WriteQuestions(instr.Path, q.Value);
                    instr.QuestionsCount = q.Value.Count;
                    instructionRepo.Save(instr);
                }
            }
            // Returns the keys of all groups, including groups with no qualifying instruction, and
            // the caller adds them to its exclusion list.
            return questionsForUpdate.Select(q => q.Key).ToList();
        }

        /// <summary>
        /// Second pass for instructions that still have no questions. It finds briefings that
        /// reference them through the map, reopens those packages from the briefings folder and
        /// writes the matching questions. Each instruction number is served once: after one
        /// briefing supplies questions for a number, that number leaves the working list, so later
        /// briefings cannot replace them. Briefings whose files are no longer on disk are dropped
        /// from the map.
        /// </summary>
        private void UpdateOldInstruction(InstructionQuestionWriterService service, ICryptoService cryptoService, IRepository<Entities.Briefing, int> briefingrepo, IRepository<Instruction, int> instructionrepo, Dictionary<Guid, List<String>> briefingToInstructionRefMap, List<Entities.Briefing> newBriefings)
        {

            List<string> instructionsNumbers;

            // Returns the candidate instructions, the briefings to open, and whether the map must
            // be rebuilt from those briefings.
            var dataForUpdateInstructions = GetDataForUpdateInstructions(briefingrepo, instructionrepo, briefingToInstructionRefMap, newBriefings);

            // With nothing to fill, the map is left exactly as the caller passed it.
            if (dataForUpdateInstructions.instructionsToUpdate.Count == 0)
            {
                return;
            }

            // Working list of numbers still waiting for questions; it shrinks as briefings supply
            // them.
            instructionsNumbers = dataForUpdateInstructions.instructionsToUpdate.Select(x => x.Number).ToList();

            foreach (var briefing in dataForUpdateInstructions.briefings)
            {
                var briefingPath = Path.Combine(BriefingPaths.Briefings, briefing.Path);

                if (File.Exists(briefingPath))
                {
                    using (var reader = new EcpCoursePackageReader(briefingPath, cryptoService))
                    using (var briefingFacade = new EbpBriefingFacade(reader))
                    {
                        // Set only when the map file did not exist. In that case each opened
                        // briefing's codes are recorded, without replacing an entry already
                        // written earlier in this run.
                        if (dataForUpdateInstructions.AddToMap)
                        {
                            var instructions = briefingFacade?.Questions?.Select(x => x.InstructionCode).Distinct().ToList();

                            if (instructions.Count > 0 && !briefingToInstructionRefMap.ContainsKey(briefing.UniqueId))
                            {
                                briefingToInstructionRefMap.Add(briefing.UniqueId, instructions);
                            }
                        }

                        // Keeps questions whose code is non-null and still waiting, grouped by
                        // code. For example, with A and C waiting, questions coded A, B, C and C
                        // give group A with one question and group C with two.
                        var questionsForUpdate = briefingFacade?.Questions
                           ?.Where(x => x.InstructionCode != null && instructionsNumbers.Contains(x.InstructionCode))
                           ?.GroupBy(e => e.InstructionCode)
                           ?.ToDictionary(
                               k => k.Key,
                               g => g.ToList());


                        if (questionsForUpdate != null)
                        {
                            // Numbers are removed before the questions are written, so a number
                            // answered by this briefing is not looked for again in the briefings
                            // that follow.
                            instructionsNumbers.RemoveAll(i => questionsForUpdate.Any(q => q.Key == i));
                            foreach (var q in questionsForUpdate)
                            {
                                // Looks the number up among the candidates from
                                // GetDataForUpdateInstructions; if several share the number, only
                                // the first receives the questions.
                                var instruction = dataForUpdateInstructions.instructionsToUpdate.Where(x => x.Number == q.Key).FirstOrDefault();
                                if (instruction != null)
                                {
                                    service.WriteQuestions(instruction.Path, q.Value);
                                    instruction.QuestionsCount = q.Value.Count();
                                    instructionrepo.Save(instruction);
                                }
                            }
                        }

                    }
                }
                else
                {
                    // The briefing's package is gone from disk, so its map entry is removed and
                    // will be missing from the file written afterwards.
                    briefingToInstructionRefMap.Remove(briefing.UniqueId);
                }
            }
        }

        /// <summary>
        /// Selects active instructions that have zero questions and a non-empty Number and Path.
        /// Each is mapped through the instruction-code map to one briefing, preferring briefings
        /// created in this run over active ones in the repository. When the map file is not on disk
        /// yet, every other active briefing with a package is added too, and AddToMap is set so the
        /// caller rebuilds the map from their contents.
        /// </summary>
        private DataForUpdateInstruction GetDataForUpdateInstructions(
            IRepository<Entities.Briefing, int> briefingrepo,
            IRepository<Instruction, int> instructionrepo,
            Dictionary<Guid, List<String>> briefingToInstructionRefMap,
            List<Entities.Briefing> newBriefings)
        {
            var result = new DataForUpdateInstruction();

            result.briefings = new List<Entities.Briefing>();

            result.instructionsToUpdate = instructionrepo.Where(
                x => x.QuestionsCount == 0
                    && x.Number != null
                    && x.Number != String.Empty
                    && x.Path != null
                    && x.Path != String.Empty
                    && x.IsActive
            ).ToList();

            // With no candidates, briefings stays empty and AddToMap stays false.
            if (result.instructionsToUpdate.Count == 0)
            {
                return result;
            }

            var briefingToInstructionMapPath = Path.Combine(PlatformPaths.Default.Data, "briefingToInstructionRefMap.json");

            foreach (var instruction in result.instructionsToUpdate)
            {
                // Takes the first map entry whose code list contains the number. With no match,
                // FirstOrDefault yields Guid.Empty, which the next check treats as "no briefing".
                var briefingGuid = briefingToInstructionRefMap
                .Where(x => x.Value.Contains(instruction.Number))
                .Select(x => x.Key)
                .FirstOrDefault();

                if (briefingGuid != Guid.Empty)
                {
                    var briefing = newBriefings.Where(x => x.UniqueId == briefingGuid).FirstOrDefault();
                    if (briefing == null)
                    {
                        briefing = briefingrepo.Where(x => x.UniqueId == briefingGuid && x.IsActive).FirstOrDefault();
                    }
                    // Each briefing is listed once, even when it supplies several instructions.
                    if (briefing != null && !result.briefings.Contains(briefing))
                    {
                        result.briefings.Add(briefing);
                    }
                }
            }

            // During InitializeBriefings the map file is written only after this step. On a run
            // that started without the file, this branch therefore executes and every active
            // briefing with a package gets scanned.
            if (!File.Exists(briefingToInstructionMapPath))
            {
                var existingIds = result.briefings.Select(x => x.UniqueId);

                // Adds active briefings that have a package Path and are not already chosen.
                var unusedBriefings = briefingrepo.Where(x =>
                    x.IsActive //briefing is active
                    && x.Path != null //briefing has a package
                    && !existingIds.Contains(x.UniqueId) //briefing is not selected yet
                ).ToList();

                result.briefings.AddRange(unusedBriefings);
                result.AddToMap = true;
            }

            return result;
        }

        /// <summary>
        /// Registers every top-level .eap package in the incidents folder as an Incident advert
        /// dated today, storing only the file name. There is no duplicate check, so each file
        /// produces one row.
        /// </summary>
        protected virtual void InitializeAdverts(IRepository<Advert, int> repo)
        {
            var incidentFiles = Directory.GetFiles(BriefingPaths.Incidents, "*.eap", SearchOption.TopDirectoryOnly);
            _log.InfoFormat("Installing {0} adverts", incidentFiles.Length);
            var cryptoService = new NoEncryptionCryptoService();
            foreach (var file in incidentFiles)
            {
                using (var reader = new EcpCoursePackageReader(file, cryptoService))
                using (var material = new EapIncidentFacade(reader))
                {
                    var advert = new Advert
                    {
                        Name = material.IncidentInfo.Name,
                        Path = Path.GetFileName(file),
                        UploadDate = DateTime.Today,
                        Type = AdvertType.Incident
                    };

                    repo.Save(advert);
                    _log.InfoFormat("{0} - installed", file);
                }
            }
            _log.InfoFormat("{0} adverts installed successfully", incidentFiles.Length);
        }

        /// <summary>
        /// Installs top-level .eip packages from the instructions folder. As with briefings, the
        /// final message reports the number of files found, while the overload skips unreadable
        /// files and repeated numbers.
        /// </summary>
        protected void InitializeInstructions(IRepository<Instruction, int> instructionRepo, IRepository<Profession, int> professionRepo)
        {
            var instructionFiles = Directory.GetFiles(BriefingPaths.Instructions, "*.eip", SearchOption.TopDirectoryOnly);
            _log.InfoFormat("Installing {0} instructions", instructionFiles.Length);
            InitializeInstructions(instructionFiles, instructionRepo, professionRepo);
            _log.InfoFormat("{0} instructions installed successfully", instructionFiles.Length);
        }

        /// <summary>
        /// Builds one locked Instruction per readable package. Number comes from the number
        /// parameter, and the question count and profession come from the additional info. A
        /// package whose Number repeats one already kept in this call is read but not saved, and
        /// its profession is saved only when it has a non-blank name. Returns only the saved
        /// instructions.
        /// </summary>
        protected virtual IList<Instruction> InitializeInstructions(IEnumerable<string> files,
            IRepository<Instruction, int> instructionRepo, IRepository<Profession, int> professionRepo)
        {
            var loader = new EipInstructionLoader();
            var result = new List<Instruction>();
            foreach (var file in files)
            {
                Instruction entity;
                Profession profession = null;
                using (var material = loader.Load(file))
                {
                    // A package the loader cannot read comes back as null and is skipped without a
                    // log entry.
                    if (material == null)
                        continue;

                    entity = new Instruction
                    {
                        IsLocked = true,
                        Name = material.MaterialInfo.Name,
                        Path = Path.GetFileName(file),
                        UploadDate = DateTime.Today,
                    };

                    string number;
                    if (material.MaterialInfo.Params.TryGetValue("number", out number))
                    {
                        entity.Number = number;
                    }

                    // QuestionsCount is not set when the parameter is missing or is not an
                    // integer. An instruction with a count of 0 is what the question-filling steps
                    // look for.
                    if (material.MaterialAdditionalInfo != null)
                    {
                        if (material.MaterialAdditionalInfo.Params.TryGetValue("questionsCount", out var questionsCountValue) &&
                            int.TryParse(questionsCountValue, out var questionsCount))
                            entity.QuestionsCount = questionsCount;

                        // The profession lookup mirrors the briefing installer: a trimmed,
                        // lower-case comparison, otherwise a new locked profession with the raw
                        // name. The profession is saved further down only if the instruction
                        // itself is kept.
                        if (material.MaterialAdditionalInfo.Params.TryGetValue("profession", out var professionValue))
                        {
                            var professionNameToCompare = professionValue.Trim().ToLower();
                            profession = professionRepo.FirstOrDefault(p => p.Name.Trim().ToLower() == professionNameToCompare) ?? new Profession
                            {
                                Name = professionValue,
                                IsLocked = true
                            };
                        }
                    }
                }

                // Uniqueness is by Number within this call, so a second file with the same number
                // is dropped, and so is a second file with no number at all, since both numbers
                // are null.
                if (!result.Exists(e => e.Number == entity.Number))
                {
                    if (profession != null && !string.IsNullOrWhiteSpace(profession.Name))
                    {
                        entity.Professions.Add(profession);
                        professionRepo.Save(profession);
                    }
                    instructionRepo.Save(entity);                    
                    result.Add(entity);
                    _log.InfoFormat("{0} - installed", file);
                }
            }

            return result;
        }

        /// <summary>
        /// Installs the briefings first. Then, when any briefing brought a profession and a
        /// subdivision exists, it creates one test worker in the first subdivision with a randomly
        /// chosen profession as primary. The collected profession-briefing links leave through
        /// updatedRefs for Initialize to insert.
        /// </summary>
        protected virtual void InitializeTestData(IRepository<Worker, int> workerRepo,
            IRepository<Entities.Briefing, int> briefingRepo,
            IRepository<Instruction, int> instructionRepo,
            IRepository<Profession, int> professionRepo,
            IRepository<Subdivision, int> subdivisionRepo,
            out ICollection<ProfessionBriefingReference> updatedRefs)
        {
            var random = new Random();
            // OrderBy with random keys shuffles the distinct professions, so First picks one of
            // them at random.
            var professions = InitializeBriefings(briefingRepo, instructionRepo, professionRepo, out updatedRefs)
                .SelectMany(b => b.Professions)
                .Distinct()
                .ToList()
                .OrderBy(p => random.Next());

            // Both conditions are needed: without briefings there is no profession to assign, and
            // the worker needs a subdivision.
            if (professions.Any() && subdivisionRepo.Any())
            {
                var subdivision = subdivisionRepo.First();
                var worker = new Worker
                {
                    SecondName = TestData.SecondName,
                    Name = TestData.FirstName,
                    ThirdName = TestData.ThirdName,
                    BirthYear = 1987,
                    Subdivision = subdivision
                };

                worker.Professions.Add(new ProfessionReference
                {
                    Profession = professions.First(),
                    IsPrimary = true
                });

                // The worker is saved first, then added to the subdivision's collection, and then
                // the subdivision is saved, so both sides of the relation agree.
                workerRepo.Save(worker);
                subdivision.Workers.Add(worker);
                subdivisionRepo.Save(subdivision);
            }
        }

        /// <summary>
        /// Creates one PIN terminal with a fresh registration key and the test PIN code as its
        /// binding key. It is attached to the subdivision with the localized default name that
        /// InitializeSystem created.
        /// </summary>
        protected virtual void InitializeTerminal(IRepository<Terminal, int> terminalRepo, IRepository<Subdivision, int> subdivisionRepo)
        {
            var terminal = new Terminal
            {
                Name = TestData.TerminalName,
                IsStartingFromPreshiftBriefing = false,
                DisallowExit = false,
                Type = TerminalType.Pin,
                ClientHostInfo = I18N.Domain.Terminal.TerminalPinName,
                RegistrationKey = Guid.NewGuid(),
                BindingKey = TestData.PinCode,
                AllowLoginFromMobile = false,
            };

            terminal.Subdivisions.Add(subdivisionRepo.FirstOrDefault(s => s.Name == BriefingTexts.DefaultSubdivisionName));
            terminalRepo.Save(terminal);
        }

        /// <summary>
        /// Adds the two built-in schedule templates, but only when the schedules folder exists
        /// under the platform root; otherwise nothing is saved.
        /// </summary>
        protected virtual void InitializeSchedule(IRepository<Entities.Schedule, int> repository)
        {
            var scheduleFolderPath = Path.Combine(PlatformPaths.Default.Root, BriefingPaths.Schedules);
            if (!Directory.Exists(scheduleFolderPath))
            {
                return;
            }

            repository.Save(new Entities.Schedule
            {
                Name = I18N.Domain.ScheduleNames.BriefingsSchedule,
                TemplatePath = "BriefingsSchedule.xslt",
                IsUserTemplate = false
            });

            repository.Save(new Entities.Schedule
            {
                Name = I18N.Domain.ScheduleNames.LearningSchedule,
                TemplatePath = "LearningSchedule.xslt",
                IsUserTemplate = false
            });
        }

        /// <summary>
        /// Adds the built-in journal templates only when the journals folder exists under the
        /// platform root.
        /// </summary>
        protected virtual void InitializeJournals(IRepository<Entities.Journal, int> repository)
        {
            var journalFolderPath = Path.Combine(PlatformPaths.Default.Root, BriefingPaths.Journals);
            if (!Directory.Exists(journalFolderPath))
            {
                return;
            }

            // Keys are template file names and values are localized display names. Dictionary keys
            // must be distinct, so each added template needs its own file name.
            var files = new Dictionary<string, string>() {
                { "FireSafety.xslt", I18N.Domain.JournalNames.FireSafety },
                { "FireSafetyV2.xslt", I18N.Domain.JournalNames.FireSafetyV2 },
                { "StaffBriefingsRegistrationInWorkplace.xslt", I18N.Domain.JournalNames.StaffBriefingsRegistrationInWorkplace },
                { "StaffBriefingsRegistrationInWorkplaceV2.xslt", I18N.Domain.JournalNames.StaffBriefingsRegistrationInWorkplaceV2 },
                { "StaffBriefingsRegistrationInWorkplaceV3.xslt", I18N.Domain.JournalNames.StaffBriefingsRegistrationInWorkplaceV3 },
            };

            foreach (var item in files)
            {
                repository.Save(new Entities.Journal()
                {
                    Name = item.Value,
                    TemplatePath = item.Key,
                    IsUserTemplate = false
                });
            }
        }

        /// <summary>
        /// Creates lookup indexes on foreign-key columns and replaces the composite primary keys of
        /// the link tables. CREATE INDEX IF NOT EXISTS and DROP CONSTRAINT IF EXISTS let the batch
        /// run on a schema that already has some of these objects. ADD PRIMARY KEY requires that no
        /// link table holds duplicate pairs at that moment.
        /// </summary>
        private void CreateIndex(ISessionManager sessionManager)
        {
            Data.PostgreSql.ExecuteNonQuery(@"
CREATE INDEX IF NOT EXISTS advertresult_loginid_idx ON advertresult (loginid);
CREATE INDEX IF NOT EXISTS advertresult_workerid_idx ON advertresult (workerid);
CREATE INDEX IF NOT EXISTS advertresult_advertid_idx ON advertresult (advertid);
CREATE INDEX IF NOT EXISTS answerreference_givenanswerid_idx ON answerreference (givenanswerid);
ALTER TABLE briefing___profession DROP CONSTRAINT IF EXISTS briefing___profession_pk;
ALTER TABLE briefing___profession ADD CONSTRAINT briefing___profession_pk PRIMARY KEY (professionid,briefingid);
CREATE INDEX IF NOT EXISTS briefinginstructionset_briefingid_idx ON briefinginstructionset (briefingid);
CREATE INDEX IF NOT EXISTS briefingtestresult_briefingid_idx ON briefingtestresult (briefingid);
CREATE INDEX IF NOT EXISTS briefingtestresult_workerid_idx ON briefingtestresult (workerid);
CREATE INDEX IF NOT EXISTS briefingtestresult_loginid_idx ON briefingtestresult (loginid);
CREATE INDEX IF NOT EXISTS givenanswer_briefingtestresultid_idx ON givenanswer (briefingtestresultid);
CREATE INDEX IF NOT EXISTS givenanswer_result ON givenanswer USING btree (resultid);
CREATE INDEX IF NOT EXISTS instructionresult_loginid_idx ON instructionresult (loginid);
CREATE INDEX IF NOT EXISTS instructionresult_workerid_idx ON instructionresult (workerid);
CREATE INDEX IF NOT EXISTS instructionresult_instructionid_idx ON instructionresult (instructionid);
CREATE INDEX IF NOT EXISTS instructionscheduleentry_materialid_idx ON instructionscheduleentry (materialid);
CREATE INDEX IF NOT EXISTS instructionscheduleentry_workerid_idx ON instructionscheduleentry (workerid);
ALTER TABLE instructor___subdivision DROP CONSTRAINT IF EXISTS instructor___subdivision_pk;
ALTER TABLE instructor___subdivision ADD CONSTRAINT instructor___subdivision_pk PRIMARY KEY (subdivisionid,instructorid);
CREATE INDEX IF NOT EXISTS internship_mentorid_idx ON internship (mentorid);
CREATE INDEX IF NOT EXISTS internship_workerid_idx ON internship (workerid);
CREATE INDEX IF NOT EXISTS internship_briefingtestresultid_idx ON internship (briefingtestresultid);
ALTER TABLE internship___profession DROP CONSTRAINT IF EXISTS internship___profession_pk;
ALTER TABLE internship___profession ADD CONSTRAINT internship___profession_pk PRIMARY KEY (internshipid,professionid);
CREATE INDEX IF NOT EXISTS loginresult_sessionid_idx ON loginresult (sessionid);
CREATE INDEX IF NOT EXISTS loginresult_workerid_idx ON loginresult (workerid);
CREATE INDEX IF NOT EXISTS profession_preshiftbriefingid_idx ON profession (preshiftbriefingid);
CREATE INDEX IF NOT EXISTS professionreference_professionid_idx ON professionreference (professionid);
CREATE INDEX IF NOT EXISTS professionreference_workerid_idx ON professionreference (workerid);
ALTER TABLE subdivision___systemuser DROP CONSTRAINT IF EXISTS subdivision___systemuser_pk;
ALTER TABLE subdivision___systemuser ADD CONSTRAINT subdivision___systemuser_pk PRIMARY KEY (systemuserid,subdivisionid);
ALTER TABLE subdivision___terminal DROP CONSTRAINT IF EXISTS subdivision___terminal_pk;
ALTER TABLE subdivision___terminal ADD CONSTRAINT subdivision___terminal_pk PRIMARY KEY (subdivisionid,terminalid);
CREATE INDEX IF NOT EXISTS worker_workersgroupid_idx ON worker (workersgroupid);
CREATE INDEX IF NOT EXISTS worker_subdivisionid_idx ON worker (subdivisionid);
ALTER TABLE instructor___internship DROP CONSTRAINT IF EXISTS instructor___internship_pk;
ALTER TABLE instructor___internship ADD CONSTRAINT instructor___internship_pk PRIMARY KEY (internshipid, instructorid);
            ", sessionManager);
        }

        /// <summary>
        /// Builds the reporting views, dropping both a table and a view of the same name before
        /// each one so a leftover object of either kind is cleared. The advert matrix pairs every
        /// active advert with every active worker through a join on true. In the briefing matrix,
        /// LastPassed counts only passed Primary or Repeated results, and NextDate falls back to
        /// the worker's creation date when there is neither a pass nor an open Scheduled result.
        /// The three matrix views are created before the three schedule views that select from
        /// them.
        /// </summary>
        private void CreateViews(ISessionManager sessionManager)
        {
            //View для матрицы рекламы
            Data.PostgreSql.ExecuteNonQuery(@"
          DROP TABLE IF EXISTS view_AdvertMatrix;
          DROP VIEW IF EXISTS view_AdvertMatrix;
          CREATE VIEW view_AdvertMatrix AS
            SELECT a.PassUntil, w.Id AS WorkerId, a.Id AS AdvertId, a.Type AS AdvertType, CASE WHEN ar.AdvertId = a.Id THEN true ELSE false END AS IsPassed
            FROM Advert a 
               LEFT OUTER JOIN Worker w ON true
               LEFT OUTER JOIN AdvertResult ar ON ar.WorkerId = w.Id AND ar.AdvertId = a.Id
            WHERE a.IsActive = true AND w.IsActive = true;
            ", sessionManager);

            //View для матрицы инструкций
            Data.PostgreSql.ExecuteNonQuery(@"
          DROP TABLE IF EXISTS view_InstructionMatrix;
          DROP VIEW IF EXISTS view_InstructionMatrix;
          CREATE VIEW view_InstructionMatrix AS
            SELECT 
              w.Id AS WorkerId,
              i.Id AS InstructionId,
              ip.ProfessionId AS ProfessionId,
              i.IsPeriodic AS IsPeriodic,
              bse.NextDate As NextDate,
              CASE WHEN ir.InstructionId = i.Id THEN true ELSE false END AS IsPassed,
              MAX(ir.ActualDate) AS LastPassed
            FROM
              Instruction i
                INNER JOIN Instruction___Profession ip
                  ON ip.InstructionId = i.Id
                LEFT OUTER JOIN Worker w 
                  ON true
                INNER JOIN ProfessionReference pr
                  ON pr.WorkerId = w.Id
                LEFT OUTER JOIN InstructionResult ir
                  ON ir.WorkerId = w.Id AND ir.InstructionId = i.Id
                LEFT OUTER JOIN InstructionScheduleEntry bse
                  ON bse.MaterialId = i.Id AND bse.WorkerId = w.Id 
            WHERE i.IsActive = true AND w.IsActive = true AND ip.ProfessionId = pr.ProfessionId
            GROUP BY w.Id, i.Id, ip.ProfessionId, i.IsPeriodic, ir.InstructionId, bse.NextDate;
            ", sessionManager);

            //View для матрицы брифингов
            Data.PostgreSql.ExecuteNonQuery(@"
          DROP TABLE IF EXISTS view_BriefingMatrix;
          DROP VIEW IF EXISTS view_BriefingMatrix;
          CREATE VIEW view_BriefingMatrix AS
          SELECT BriefingId, WorkerId, ProfessionId, LastPassed IS NOT NULL AS IsPassed, LastPassed, ActualDate,
              -- Хардкод логики следующая дата проставляется датой создания работника если не было сдач.
              CASE WHEN ActualDate IS NULL AND LastPassed IS NULL THEN WorkerCreateDate
              ELSE ActualDate
              END AS NextDate
          FROM (
              SELECT
                  b.Id AS BriefingId,
                  w.Id AS WorkerId,
                  bp.ProfessionId AS ProfessionId,
                  MAX(CASE WHEN brb.Id IS NULL THEN NULL ELSE br.ActualDate END) AS LastPassed,
                  bse.ActualDate AS ActualDate,
                  w.CreateDate AS WorkerCreateDate
              FROM
	              Briefing b
	                LEFT OUTER JOIN Worker w ON true
                    INNER JOIN ProfessionReference pr ON pr.WorkerId = w.Id
                    INNER JOIN (SELECT DISTINCT * FROM Briefing___Profession) bp
                        ON bp.ProfessionId = pr.ProfessionId AND b.Id = bp.BriefingId
                    LEFT OUTER JOIN BriefingTestResult br
                        ON b.Id = br.BriefingId AND br.WorkerId = w.Id AND br.IsPassed = true AND (br.BriefingType = 'Primary' OR br.BriefingType = 'Repeated')
                    LEFT OUTER JOIN Briefing brb
                        ON brb.Id = br.BriefingId
                    LEFT OUTER JOIN BriefingTestResult bse
                        ON bse.BriefingId = b.Id AND bse.WorkerId = w.Id AND bse.BriefingType = 'Scheduled' AND bse.IsPassed = false
              WHERE
                  b.IsActive = true
                  AND w.IsActive = true
              GROUP BY w.Id, w.CreateDate, b.Id, bp.ProfessionId, bp.ProfessionId, bse.ActualDate
              ) as q1;
            ", sessionManager);

            //View для расписания рекламы
            Data.PostgreSql.ExecuteNonQuery(@"
		  DROP TABLE IF EXISTS view_AdvertSchedule;
          DROP VIEW IF EXISTS view_AdvertSchedule;
          CREATE VIEW view_AdvertSchedule AS
            SELECT am.AdvertId AS AdvertId, am.WorkerId as WorkerId, s.Id AS SessionId, am.AdvertType
            FROM view_AdvertMatrix am
                INNER JOIN LoginResult lr ON am.WorkerId = lr.WorkerId
                INNER JOIN Session s ON lr.SessionId = s.Id
            WHERE NOT (am.IsPassed = true)
            GROUP BY am.AdvertId, am.WorkerId, s.Id, am.AdvertType;
            ", sessionManager);

            //View для расписания инструкций
            Data.PostgreSql.ExecuteNonQuery(@"
          DROP TABLE IF EXISTS view_InstructionSchedule;
          DROP VIEW IF EXISTS view_InstructionSchedule;
          CREATE VIEW view_InstructionSchedule AS
            SELECT
              im.InstructionId AS InstructionId,
              s.Id As SessionId,
              im.IsPassed AS IsPassed,
              im.LastPassed AS LastPassed,
              im.NextDate AS NextDate
            FROM view_InstructionMatrix im
              INNER JOIN LoginResult lr
                ON im.WorkerId = lr.WorkerId
              INNER JOIN Session s
                ON lr.SessionId = s.Id
            GROUP BY im.InstructionId, s.Id, im.IsPassed, im.LastPassed, im.NextDate;
            ", sessionManager);

            //View для расписания брифингов
            Data.PostgreSql.ExecuteNonQuery(@"
          DROP TABLE IF EXISTS view_BriefingSchedule;
          DROP VIEW IF EXISTS view_BriefingSchedule;
          CREATE VIEW view_BriefingSchedule AS
            SELECT
              bm.BriefingId As BriefingId,
              s.Id As SessionId,
              bm.IsPassed AS IsPassed,
              bm.LastPassed AS LastPassed,
              bm.NextDate AS NextDate
            FROM view_BriefingMatrix bm
              INNER JOIN LoginResult lr
                ON bm.WorkerId = lr.WorkerId
              INNER JOIN Session s
                ON lr.SessionId = s.Id
            GROUP BY bm.BriefingId, s.Id, bm.IsPassed, bm.LastPassed, bm.NextDate;
            ", sessionManager);
        }

        /// <summary>
        /// Inserts one Setting row per listed update policy, with Value "True" and Type formatted
        /// from typeof(bool), which gives "System.Boolean", so a database built here starts with
        /// these policies marked as applied.
        /// </summary>
        private void InsertPolicyMarks(ISessionManager sessionManager)
        {
            Data.PostgreSql.ExecuteNonQuery(
                string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.2.0-3.2.3/has-been-applied', 'True', '{0}');"
    , typeof(bool)), sessionManager);

            Data.PostgreSql.ExecuteNonQuery(
                string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.4.3-3.5.0/has-been-applied', 'True', '{0}');"
    , typeof(bool)), sessionManager);

            Data.PostgreSql.ExecuteNonQuery(
               string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.5.0-3.5.0.1/has-been-applied', 'True', '{0}');"
   , typeof(bool)), sessionManager);

            Data.PostgreSql.ExecuteNonQuery(
               string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.5.0-3.5.1/has-been-applied', 'True', '{0}');"
   , typeof(bool)), sessionManager);
            
            Data.PostgreSql.ExecuteNonQuery(
                string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.5.9-3.6.0/has-been-applied', 'True', '{0}');"
    , typeof(bool)), sessionManager);

            Data.PostgreSql.ExecuteNonQuery(
                string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.6.0-3.6.1/has-been-applied', 'True', '{0}');"
    , typeof(bool)), sessionManager);

            Data.PostgreSql.ExecuteNonQuery(
                string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.6.1-3.6.2/has-been-applied', 'True', '{0}');"
    , typeof(bool)), sessionManager);

            Data.PostgreSql.ExecuteNonQuery(
                string.Format(@"
INSERT 
INTO Setting 
(Id, Value, Type) 
VALUES 
('calvanex/update-policy/3.6.2-3.6.3/has-been-applied', 'True', '{0}');"
    , typeof(bool)), sessionManager);
        }

        /// <summary>
        /// Adds columns to existing link tables: a Period defaulting to 6 and an IsPrimary flag on
        /// the briefing-profession link, and one boolean flag per month on both customizable link
        /// tables. The statements have no IF NOT EXISTS, so they expect these columns to be absent.
        /// </summary>
        public void ModifyStructure(ISessionManager sessionManager)
        {
            Data.PostgreSql.ExecuteNonQuery(@"
                ALTER TABLE Briefing___Profession
                ADD COLUMN Period INT DEFAULT 6,
                ADD COLUMN IsPrimary BOOLEAN DEFAULT false;
                ", sessionManager);
            
            Data.PostgreSql.ExecuteNonQuery(@"
                ALTER TABLE CustomizableBriefing___Briefing
                ADD COLUMN January BOOLEAN DEFAULT false,
                ADD COLUMN February BOOLEAN DEFAULT false,
                ADD COLUMN March BOOLEAN DEFAULT false,
                ADD COLUMN April BOOLEAN DEFAULT false,
                ADD COLUMN May BOOLEAN DEFAULT false,
                ADD COLUMN June BOOLEAN DEFAULT false,
                ADD COLUMN July BOOLEAN DEFAULT false,
                ADD COLUMN August BOOLEAN DEFAULT false,
                ADD COLUMN September BOOLEAN DEFAULT false,
                ADD COLUMN October BOOLEAN DEFAULT false,
                ADD COLUMN November BOOLEAN DEFAULT false,
                ADD COLUMN December BOOLEAN DEFAULT false;
                ", sessionManager);
            
            Data.PostgreSql.ExecuteNonQuery(@"
                ALTER TABLE CustomizableBriefing___Instruction
                ADD COLUMN January BOOLEAN DEFAULT false,
                ADD COLUMN February BOOLEAN DEFAULT false,
                ADD COLUMN March BOOLEAN DEFAULT false,
                ADD COLUMN April BOOLEAN DEFAULT false,
                ADD COLUMN May BOOLEAN DEFAULT false,
                ADD COLUMN June BOOLEAN DEFAULT false,
                ADD COLUMN July BOOLEAN DEFAULT false,
                ADD COLUMN August BOOLEAN DEFAULT false,
                ADD COLUMN September BOOLEAN DEFAULT false,
                ADD COLUMN October BOOLEAN DEFAULT false,
                ADD COLUMN November BOOLEAN DEFAULT false,
                ADD COLUMN December BOOLEAN DEFAULT false;
                ", sessionManager);
        }


        /// <summary>
        /// The platform's two-step form: the whole initialization (structure and first data) runs
        /// before the node is created, as <see cref="Initialize"/> does in one call.
        /// </summary>
        public void InitializeBeforeNodeCreated(NodeData node, string defaultLocale, ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory)
        {
            // Passes false for both flags, so seed data is created and policy marks are not
            // inserted.
            Initialize(sessionManager, uowFactory, repositoryFactory, false, false);
        }

        public void InitializeAfterNodeCreated(NodeData node, ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory)
        {
        }

        /// <summary>
        /// Runs the whole setup in one write unit of work and commits it. Structure statements come
        /// first. Unless prevertInitAfterNodeCreated is true, the seed data, configuration and
        /// profession-briefing links follow. Policy marks are added last when insertPolicyMarks is
        /// set. File generation runs after the using block, outside the unit of work.
        /// </summary>
        public void Initialize(ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory, bool prevertInitAfterNodeCreated, bool insertPolicyMarks)
        {
            using (var uow = uowFactory.CreateWrite())
            {
                CreateIndex(sessionManager);
                CreateViews(sessionManager);
                ModifyStructure(sessionManager);

                if (!prevertInitAfterNodeCreated)
                {
                    ICollection<ProfessionBriefingReference> references;
                    var systemUserRepo = repositoryFactory.CreateFor<SystemUser, int>();
                    var instructionRepo = repositoryFactory.CreateFor<Instruction, int>();
                    var briefingRepo = repositoryFactory.CreateFor<Entities.Briefing, int>();
                    var advertRepo = repositoryFactory.CreateFor<Advert, int>();
                    var workerRepo = repositoryFactory.CreateFor<Worker, int>();
                    var professionRepo = repositoryFactory.CreateFor<Profession, int>();
                    var subdivisionRepo = repositoryFactory.CreateFor<Subdivision, int>();
                    var journalRepo = repositoryFactory.CreateFor<Entities.Journal, int>();
                    var scheduleRepo = repositoryFactory.CreateFor<Entities.Schedule, int>();
                    var terminalRepo = repositoryFactory.CreateFor<Terminal, int>();
                    // Links are inserted through a separate repository built on the same session
                    // manager, not through repositoryFactory.
                    var disconnectedRefRepo = new DisconnectedProfessionBriefingReferecneRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));

                    // Order matters here. InitializeSystem creates the subdivision that the test
                    // data, the terminal and the configuration rely on. Instructions are installed
                    // before briefings so that their zero question counts can be filled from
                    // briefing packages.
                    InitializeSystem(systemUserRepo, subdivisionRepo);
                    InitializeInstructions(instructionRepo, professionRepo);
                    InitializeAdverts(advertRepo);
                    InitializeTestData(workerRepo, briefingRepo, instructionRepo, professionRepo, subdivisionRepo, out references);
                    InitializeTerminal(terminalRepo, subdivisionRepo);
                    InitializeJournals(journalRepo);
                    InitializeSchedule(scheduleRepo);

                    // This subdivision's Id becomes DefaultSubdivisionId in the stored
                    // configuration.
                    var subdivision = subdivisionRepo.First();

                    Config.Set(new CalvanexConfiguration
                    {
                        DefaultProfile = 0,
                        RegistrationType = RegistrationType.PinCode,
                        DetermineGroupsByExamPeriod = true,
                        BackupProcessIsStarted = false,
                        DefaultSubdivisionId = subdivision.Id,
                        UnlimitedAccess = true,
                        ExamEarlyAccessInDays = 14,
                        NecessaryShiftCause = false,
                        AcceptableErrorCount = 20,
                        AdvertAccessInDays = 31,
                        IsWebCameraEnable = true,
                        QuestionHelpType = 1,
                        PreshiftQuestionHelpType = 1
                    },sessionManager);

                    // Links collected during briefing installation are inserted in one batch, and
                    // only when there are any.
                    if (references != null && references.Count > 0)
                    {
                        disconnectedRefRepo.Insert(references.ToArray());
                    }
                }

                if (insertPolicyMarks)
                {
                    InsertPolicyMarks(sessionManager);
                }

                uow.Commit();
            }

            // Runs only when the unit of work above completed without throwing, after the using
            // block has ended.
            var fileGenerator = new FileGenerator(_module.Context, _module.Plugins);
            fileGenerator.EnsureCompiledRequirements();
        }

        /// <summary>
        /// Installs briefing packages dropped into the update folder and retires older versions.
        /// Each package is copied into the briefings folder under a free name and then installed.
        /// For each installed briefing, active rows with the same UniqueId and another Id are
        /// deactivated, their streaming folders are deleted, and their profession links are copied
        /// to the new briefing. Returns old-to-new pairs; briefingsNew counts installed briefings
        /// that replaced nothing.
        /// </summary>
        public IDictionary<Entities.Briefing, Entities.Briefing> UpdateBriefings(
            IRepository<Entities.Briefing, int> briefingRepository,
            IRepository<Instruction, int> instructionRepository,
            IRepository<Profession, int> professionRepository,
            IDisconnectedProfessionBriefingReferenceRepository professionBriefingReferenceRepository,
            out int briefingsNew)
        {
            if (briefingRepository == null)
            {
                throw new ArgumentNullException("briefingRepository");
            }

            if (professionRepository == null)
            {
                throw new ArgumentNullException("professionRepository");
            }

            briefingsNew = 0;

            var result = new Dictionary<Entities.Briefing, Entities.Briefing>();

            // With no update folder the list stays empty, yet installation still runs on it and
            // the map file is rewritten.
            var files = new string[0];

            if (Directory.Exists(BriefingPaths.UpdateBriefings))
            {
                files = Directory.GetFiles(BriefingPaths.UpdateBriefings, "*.ebp", SearchOption.TopDirectoryOnly);
            }

            // Maps each copy in the briefings folder to its source file in the update folder.
            var dictFiles = new Dictionary<string, string>();

            _log.InfoFormat("Installing/Updating {0} briefings", files.Length);

            foreach (var file in files)
            {
                var fileName = Path.Combine(BriefingPaths.Briefings, Path.GetFileName(file));
                var tempName = Path.Combine(BriefingPaths.Briefings, Path.GetFileNameWithoutExtension(fileName)) +
                               "_{0}" + Path.GetExtension(fileName);
                var testName = fileName;
                var i = 0;
                // Finds a free name: if "a.ebp" exists, i becomes 1 and "a_1.ebp" is tried, then
                // "a_2.ebp", and so on. File.Copy uses overwrite false, so an existing target
                // throws instead of being replaced.
                while (File.Exists(testName) && i++ < int.MaxValue)
                {
                    testName = string.Format(tempName, i);
                }

                File.Copy(file, testName, false);
                dictFiles.Add(testName, file);
            }

            ICollection<ProfessionBriefingReference> updatedRefs = null;
            List<ProfessionBriefingReference> allRefs = new List<ProfessionBriefingReference>();
            // Installs the copies, so the stored Path values name the copies, not the originals.
            var newBriefings = InitializeBriefings(dictFiles.Keys, briefingRepository, instructionRepository, professionRepository, out updatedRefs);

            foreach (var newOne in newBriefings)
            {
                // Older versions are active briefings with the same UniqueId but another Id, which
                // excludes the new briefing itself.
                var oldBriefings = briefingRepository.Where(b =>
                    b.IsActive
                    && b.UniqueId == newOne.UniqueId
                    && b.Id != newOne.Id).ToList();

                if (oldBriefings.Any())
                {
                    foreach (var oldBriefing in oldBriefings)
                    {
                        // Removes the extracted streaming folder named after the old briefing's Id
                        // before the briefing is deactivated.
                        var briefingDirectory = Path.Combine(CalvanexPaths.Default.NginxBriefings, oldBriefing.Id.ToString());
                        if (Directory.Exists(briefingDirectory))
                        {
                            Directory.Delete(briefingDirectory, true);
                        }
                        oldBriefing.IsActive = false;
                        briefingRepository.Save(oldBriefing);

                        // Within one installation each UniqueId yields one new briefing, so an old
                        // briefing is matched only once and Add never meets a duplicate key.
                        result.Add(oldBriefing, newOne);

                        // Copies each old link to the new briefing, keeping the stored Period and
                        // IsPrimary instead of the package defaults.
                        var oldBriefingRefs = professionBriefingReferenceRepository.GetAll(new ProfessionBriefingReferenceParams()
                        {
                            BriefingId = oldBriefing.Id
                        });

                        foreach (var oldRef in oldBriefingRefs)
                        {
                            allRefs.Add(new ProfessionBriefingReference()
                            {
                                BriefingId = newOne.Id,
                                ProfessionId = oldRef.ProfessionId,
                                Period = oldRef.Period,
                                IsPrimary = oldRef.IsPrimary
                            });
                        }

                        _log.InfoFormat("{0} -> {1} - updated", oldBriefing.Path, newOne.Path);
                    }

                    // Picks the old briefing with the highest Id. Professions it has that the new
                    // briefing lacks, compared by name, are added, and professions whose pre-shift
                    // briefing has this UniqueId are repointed to the new briefing.
                    var newBriefing = oldBriefings.Aggregate((l, n) => n.Id > l.Id ? n : l);
                    if (newBriefing != null)
                    {
                        foreach (var professionInNewBriefing in newBriefing.Professions.Where(p => newOne.Professions.All(e => e.Name != p.Name)))
                        {
                            newOne.Professions.Add(professionInNewBriefing);
                        }

                        foreach (var professionWithLocalBriefing in professionRepository.Where(e => e.PreshiftBriefing != null && e.PreshiftBriefing.UniqueId == newOne.UniqueId).AsEnumerable())
                        {
                            professionWithLocalBriefing.PreshiftBriefing = newOne;
                            professionRepository.Save(professionWithLocalBriefing);
                        }
                    }
                }
                else
                {
                    briefingsNew += 1;
                }
            }

            // Links from the package are added only for pairs not already carried over, so a
            // copied link keeps its period. For example, an old link for profession 5 with period
            // 12, copied to new briefing 40, blocks the package's own link (40, 5) with period 6.
            if(updatedRefs != null)
            {
                foreach(var reference in updatedRefs)
                {
                    if (!allRefs.Any(r => r.BriefingId == reference.BriefingId && r.ProfessionId == reference.ProfessionId))
                    {
                        allRefs.Add(reference);
                    }
                }
            }

            // Each link is inserted separately through the disconnected repository.
            foreach(var reference in allRefs)
            {
                professionBriefingReferenceRepository.Insert(reference);
            }

            // Reports briefings installed, not files copied.
            _log.InfoFormat("{0} briefings installed/updated successfully", newBriefings.Count);

            // The update folder and every package still in it are deleted once processing
            // finishes.
            if (Directory.Exists(BriefingPaths.UpdateBriefings))
            {
                Directory.Delete(BriefingPaths.UpdateBriefings, true);
            }

            return result;
        }

        /// <summary>
        /// Instruction counterpart of UpdateBriefings. Packages in the update folder are copied
        /// into the instructions folder under a free name and installed. Older active, locked
        /// instructions with the same Number are then deactivated and paired with the new one. The
        /// source package of each installed instruction is deleted, and afterwards the whole update
        /// folder. instructionsNew ends as the number of installed instructions, counting those
        /// that replaced older ones.
        /// </summary>
        public IDictionary<Instruction, Instruction> UpdateInstructions(
            IRepository<Instruction, int> instructionsRepo, IRepository<Profession, int> professionRepo, out int instructionsNew)
        {
            // Assigned before anything else so the early return below leaves it at 0.
            instructionsNew = 0;

            if (instructionsRepo == null)
            {
                throw new ArgumentNullException("instructionsRepo");
            }

            var result = new Dictionary<Instruction, Instruction>();

            if (!Directory.Exists(BriefingPaths.UpdateInstructions))
            {
                return result;
            }

            var files = Directory.GetFiles(BriefingPaths.UpdateInstructions, "*.eip", SearchOption.TopDirectoryOnly);

            var dictFiles = new Dictionary<string, string>();

            _log.InfoFormat("Installing/Updating {0} instructions", files.Length);

            foreach (var file in files)
            {
                var fileName = Path.Combine(BriefingPaths.Instructions, Path.GetFileName(file));
                var tempName = Path.Combine(BriefingPaths.Instructions, Path.GetFileNameWithoutExtension(fileName)) + "_{0}" +
                               Path.GetExtension(fileName);
                var testName = fileName;
                var i = 0;
                // Same free-name search as for briefings: if "x.eip" is taken, "x_1.eip" is tried,
                // then "x_2.eip".
                while (File.Exists(testName) && i++ < int.MaxValue)
                {
                    testName = string.Format(tempName, i);
                }

                File.Copy(file, testName, false);
                dictFiles.Add(testName, file);
            }

            var instructions = InitializeInstructions(dictFiles.Keys, instructionsRepo, professionRepo);

            foreach (var instr in instructions)
            {
                var num = instr.Number;
                // Older versions are matched by non-null Number among active, locked rows, and
                // Except removes the newly installed instruction from the list.
                var oldInstructions = instructionsRepo
                    .Where(i => i.IsActive && i.IsLocked && i.Number != null && i.Number == num).ToList().Except(new List<Instruction>() { instr });
                foreach (var oldInstruction in oldInstructions)
                {
                    oldInstruction.IsActive = false;
                    instructionsRepo.Save(oldInstruction);

                    result.Add(oldInstruction, instr);

                    _log.InfoFormat("{0} -> {1} - updated", oldInstruction.Path, instr.Path);
                }

                // instr.Path is the copy's file name, so combining it with the instructions folder
                // rebuilds the dictionary key and yields the original file in the update folder.
                var source = Path.Combine(BriefingPaths.Instructions, instr.Path);
                var temp = dictFiles[source];
                // Clears attributes such as read-only first, because File.Delete refuses read-only
                // files.
                File.SetAttributes(temp, FileAttributes.Normal);
                File.Delete(temp);
            }

            _log.InfoFormat("{0} instructions installed/updated successfully", instructions.Count);

            if (Directory.Exists(BriefingPaths.UpdateInstructions))
            {
                Directory.Delete(BriefingPaths.UpdateInstructions, true);
            }

            // Counts every installed instruction, whether it replaced one or not, unlike
            // briefingsNew in UpdateBriefings.
            instructionsNew = instructions.Count();

            return result;
        }
    }
}
