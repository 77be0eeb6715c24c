/*
 * Copies a set of profiles, with their course links and additional events, from the central store
 * onto each chosen node database, then shares the materials of global profiles. Central course and
 * event rows are loaded and grouped by profile name once, then only read by parallel per-node
 * workers, each with its own connection and transaction. On a node, each profile is matched by
 * name and updated or inserted, its old rows are gathered for deletion, and the wanted rows are
 * rebuilt for that node before both lists go to the repositories. Sharing runs only after the node
 * loop finishes without throwing.
 */
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Properties;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Extensions;
using JALNOTIX.Core.Jobs;
using ServiceStack;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Calvanex.Domain.LearningCenter.Jobs
{
    public class SyncProfileOnNodesCalvanexJob : ICalvanexJob<CalvanexJobVoid>
    {
        /// <summary>
        /// Central profiles to copy; their Ids key the central course lookup and their names key
        /// every match on a node.
        /// </summary>
        private readonly Profile[] _profiles;
        /// <summary>
        /// Node names to sync; null or empty means every node except the default one.
        /// </summary>
        private readonly string[] _nodesNames;
        private readonly INodesRepository _nodesRepository;
        private readonly IReadOnlyDisconnectedEntityRepository<ProfileCourse> _profileCourseRepository;
        private readonly IReadOnlyDisconnectedEntityRepository<ProfileAdditionalEvent> _profileAdditionalEventRepository;
        private readonly IBulkSwitchOfShareableMaterialsService _bulkSwitchOfShareableMaterialsService;

        public SyncProfileOnNodesCalvanexJob(Profile[] profiles,
                                          string[] nodesNames,
                                          INodesRepository nodesRepository,
                                          IReadOnlyDisconnectedEntityRepository<ProfileCourse> profileCourseRepository,
                                          IReadOnlyDisconnectedEntityRepository<ProfileAdditionalEvent> profileAdditionalEventRepository,
                                          IBulkSwitchOfShareableMaterialsService bulkSwitchOfShareableMaterialsService)
        {
            // References are stored as given; a null _profiles fails only once Execute reaches its
            // first LINQ call.
            _profiles = profiles;
            _nodesNames = nodesNames;
            _nodesRepository = nodesRepository;
            _profileCourseRepository = profileCourseRepository;
            _profileAdditionalEventRepository = profileAdditionalEventRepository;
            _bulkSwitchOfShareableMaterialsService = bulkSwitchOfShareableMaterialsService;
        }

        public CalvanexJobVoid Execute()
        {
            // Example: nodes A, B and the default node with no names given yields [A, B]; names
            // that are given are used as they are, the default one included.
            var nodesToWorkWith = _nodesNames == null || _nodesNames.Length == 0 ? _nodesRepository.GetAll().Where(e => e.Name != NodesSettings.Default.DefaultNodeName).Select(e => e.Name).ToArray() : _nodesNames;
            // Central course rows are resolved against the profiles indexed by Id, which throws if
            // two profiles share an Id; rows with no resolved profile or one outside _profiles are
            // dropped, and the rest are grouped by profile name.
            var profileCourses = _profileCourseRepository.GetAll(_profiles.ToDictionary(e => e.Id)).Where(e => e.Profile != null && _profiles.Contains(e.Profile)).GroupBy(e => e.Profile.Name).ToDictionary(e => e.Key);
            var profileNames = _profiles.Select(e => e.Name).ToList();
            // Events are tied to profiles by name only, so the lookups below all use the profile
            // name as key.
            var profileAdditionalEvents = _profileAdditionalEventRepository.GetAll().Where(e => profileNames.Contains(e.ProfileName)).GroupBy(e => e.ProfileName).ToDictionary(e => e.Key);

            // The central dictionaries are only read inside the loop and each iteration builds its
            // own lists. An exception on one node surfaces as an AggregateException after the
            // loop, while other nodes may already have committed.
            Parallel.ForEach(nodesToWorkWith, n =>
            {
                // Each node gets its own connection built from the node name, disposed at the end
                // of the iteration.
                using(var conection = new PostgreSqlDbConntectionFactory($"Calvanex.{n}").OpenDbConnection())
                {
                    var profilesToInsert = new Collection<Profile>();
                    var profilesToUpdate = new Collection<Profile>();
                    var profileCoursesToInsert = new List<ProfileCourse>();
                    var profileCoursesToDelete = new List<ProfileCourse>();

                    var profileAdditionalEventsToInsert = new List<ProfileAdditionalEvent>();
                    var profileAdditionalEventsToDelete = new List<ProfileAdditionalEvent>();

                    // All three repositories wrap the same connection on which the transaction
                    // below is opened.
                    var nativeDbCon = new NativeDbConnectionBasedOnDbConnection(conection);
                    var profileRepository = new DisconnectedProfileRepository(nativeDbCon);
                    var profileCourseRepository = new DisonnectedProfileCourseRepository(nativeDbCon);
                    var profileAdditionalEventRepository = new DisconnectedProfileAdditionalEventRepository(nativeDbCon);

                    using (var transaction = conection.OpenTransaction())
                    {
                        var allProfiles = profileRepository.GetAll();
                        var allProfilesById = allProfiles.ToDictionary(mp => mp.Id);
                        // Names must be unique among node profiles, since ToDictionary throws on a
                        // repeated key; this index is how central profiles find their node copy.
                        var allProfilesByName = allProfiles.ToDictionary(mp => mp.Name);
                        // Node course rows are resolved against node profiles by Id, then grouped
                        // by profile name like the central rows.
                        var allProfileCoursesGroupedByProfile = profileCourseRepository.GetAll(allProfilesById).GroupBy(mp => mp.Profile.Name).ToDictionary(g => g.Key);

                        var allProfileAdditionalEvents = profileAdditionalEventRepository.GetAll();
                        var allProfileAdditionalEventsGroupedByProfile = allProfileAdditionalEvents.GroupBy(mp => mp.ProfileName).ToDictionary(g => g.Key);
                        // Keyed with GetLookupKey so a central event can find the node row with
                        // the same name, prepare material and profile.
                        var localProfileAdditionalEvents = new Dictionary<string, ProfileAdditionalEvent>();

                        foreach (var ae in allProfileAdditionalEvents)
                        {
                            // Add throws on a duplicate key.
                            localProfileAdditionalEvents.Add(GetLookupKey(ae), ae);
                        }

                        foreach (var profile in _profiles)
                        {
                            // Matching is by name; a found profile keeps its node Id, and a fresh
                            // Profile keeps Id 0 until it is inserted.
                            var p = allProfilesByName.ContainsKey(profile.Name) ? allProfilesByName[profile.Name] : new Profile();
                            p.Name = profile.Name;
                            p.ExamArea = profile.ExamArea;
                            p.IsGlobal = profile.IsGlobal;
                            p.Periodicity = profile.Periodicity;
                            p.AutoFillAreas = profile.AutoFillAreas;
                            p.AlternativeName = profile.AlternativeName;
                            p.ChangeInCoursesDate = profile.ChangeInCoursesDate;
                            p.IsPreliminaryExamRequired = profile.IsPreliminaryExamRequired;
                            p.ExamEarlyAccessInDays = profile.ExamEarlyAccessInDays;
                            p.AutoPrerareAditionalEventsCreation = profile.AutoPrerareAditionalEventsCreation;
                            p.PreparationExamTestsAccess = profile.PreparationExamTestsAccess;
                            p.PrepareIsAlwaysAvailable = profile.PrepareIsAlwaysAvailable;
                            p.LimitFailedPasses = profile.LimitFailedPasses;
                            p.DaysToReopen = profile.DaysToReopen;
                            p.ExamSettings = profile.ExamSettings;
                            p.FinalTestId = profile.FinalTestId;
                            if(p.Id == 0)
                            {
                                profilesToInsert.Add(p);
                            }
                            else
                            {
                                profilesToUpdate.Add(p);
                                // For a profile already on the node, every course and event row it
                                // has there is scheduled for deletion while the full wanted set is
                                // built below; both lists reach DeleteAndInsertWithIntersection
                                // together.
                                if(allProfileCoursesGroupedByProfile.ContainsKey(p.Name))
                                {
                                    profileCoursesToDelete.AddRange(allProfileCoursesGroupedByProfile[p.Name].ToList());
                                }
                                if(allProfileAdditionalEventsGroupedByProfile.ContainsKey(p.Name))
                                {
                                    profileAdditionalEventsToDelete.AddRange(allProfileAdditionalEventsGroupedByProfile[p.Name].ToList());
                                }
                            }

                            if(profileCourses.ContainsKey(p.Name))
                            {
                                // New rows point at the node profile object, not the central one.
                                profileCoursesToInsert.AddRange(profileCourses[p.Name].Select(c => new ProfileCourse
                                {
                                    MaterialId = c.MaterialId,
                                    Profile = p
                                }).ToList());
                            }

                            if(profileAdditionalEvents.ContainsKey(p.Name))
                            {
                                foreach(var ae in profileAdditionalEvents[p.Name])
                                {
                                    var lookupKey = GetLookupKey(ae);
                                    // An exact key hit reuses the node's own row object, which for
                                    // an existing profile is also in the delete list.
                                    if (localProfileAdditionalEvents.ContainsKey(lookupKey))
                                    {
                                        profileAdditionalEventsToInsert.Add(localProfileAdditionalEvents[lookupKey]);
                                    }
                                    else
                                    {
                                        // Otherwise takes the first node event whose name equals
                                        // this event name, from any profile, and borrows its
                                        // AdditionalEventId and settings.
                                        var alternativeAdditionalEvent = localProfileAdditionalEvents.Values.FirstOrDefault(v => v.AdditionalEventName == ae.AdditionalEventName);
                                        if (alternativeAdditionalEvent != null)
                                        {
                                            // ProfileId is p.Id, still 0 for a profile not yet
                                            // inserted; those are set after Insert.
                                            profileAdditionalEventsToInsert.Add(new ProfileAdditionalEvent 
                                            { 
                                                AdditionalEventId = alternativeAdditionalEvent.AdditionalEventId, 
                                                AdditionalEventName = alternativeAdditionalEvent.AdditionalEventName, 
                                                ProfileName = p.Name, 
                                                ProfileId = p.Id, 
                                                AdditionalEventType = alternativeAdditionalEvent.AdditionalEventType, 
                                                AdditionalEventJsonSettings = alternativeAdditionalEvent.AdditionalEventJsonSettings 
                                            });
                                        }
                                        else
                                        {
                                            // No node event has this name, so the row gets
                                            // AdditionalEventId 0 with the central event's type
                                            // and settings.
                                            profileAdditionalEventsToInsert.Add(new ProfileAdditionalEvent 
                                            { 
                                                AdditionalEventName = ae.AdditionalEventName, 
                                                AdditionalEventId = 0, 
                                                ProfileName = p.Name, 
                                                ProfileId = p.Id, 
                                                AdditionalEventType = ae.AdditionalEventType, 
                                                AdditionalEventJsonSettings = ae.AdditionalEventJsonSettings 
                                            });
                                        }
                                    }
                                }
                            }
                        }

                        // Profiles are written before any course or event rows, because the loop
                        // below reads the Id that inserted profiles carry afterwards.
                        profileRepository.Insert(profilesToInsert.ToArray());
                        profileRepository.Update(profilesToUpdate.ToArray());

                        // Example: profile X inserted with Id 12 has two pending events built
                        // while its Id was still 0; both get ProfileId 12 here.
                        var profileAdditionalEventsByProfileToInsert = profileAdditionalEventsToInsert.GroupBy(mv => mv.ProfileName).ToDictionary(mw => mw.Key);
                        foreach (var profileToUpdateAE in profilesToInsert.Where(p => profileAdditionalEventsByProfileToInsert.ContainsKey(p.Name)))
                        {
                            foreach(var additionalEventNew in profileAdditionalEventsByProfileToInsert[profileToUpdateAE.Name])
                            {
                                additionalEventNew.ProfileId = profileToUpdateAE.Id;
                            }
                        }

                        // Each call gets the full wanted set, the existing rows of touched
                        // profiles and the entity's comparer; what is actually deleted or inserted
                        // is decided inside that method.
                        profileCourseRepository.DeleteAndInsertWithIntersection(profileCoursesToInsert, profileCoursesToDelete, ProfileCourse.DisconnectedProfileCourseComparer);
                        profileAdditionalEventRepository.DeleteAndInsertWithIntersection(profileAdditionalEventsToInsert, profileAdditionalEventsToDelete, ProfileAdditionalEvent.DisconnectedProfileAdditionalEventComparer);
                        // If anything throws before this, disposing the transaction without Commit
                        // leaves this node unchanged for this run.
                        transaction.Commit();
                    }
                }
            });

            // Shares course materials of global profiles plus the final tests of global profiles
            // that have one; Union drops repeats. Example: a global profile with courses 5 and 7
            // and final test 7 yields [5, 7].
            var materialsToShare = profileCourses.Values.SelectMany(e => e.Where(o => o.Profile.IsGlobal).Select(o => o.MaterialId))
                                                          .Union(_profiles.Where(x => x.IsGlobal && x.FinalTestId.HasValue).Select(x => x.FinalTestId.Value).ToList()).ToList();
            // Reached only when no node iteration threw.
            _bulkSwitchOfShareableMaterialsService.Share(materialsToShare);
            return new CalvanexJobVoid();
        }

        /// <summary>
        /// The key of an event row on a node and of a central one alike: event name, prepare
        /// material id and profile name, with a unit separator between them.
        /// </summary>
        private static string GetLookupKey(ProfileAdditionalEvent ae)
        {
            // Empty or whitespace settings yield default settings, so the prepare material part of
            // the key then comes from a fresh AdditionalEventSettings.
            var aeSettings = string.IsNullOrWhiteSpace(ae.AdditionalEventJsonSettings) ? new AdditionalEventSettings() : ae.AdditionalEventJsonSettings.FromJson<AdditionalEventSettings>();
            return $"{ae.AdditionalEventName}\u001F{aeSettings.PrepareMaterialId}\u001F{ae.ProfileName}";
        }
    }
}
