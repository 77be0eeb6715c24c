/*
 * Migrates profile exam areas and node configuration for the 5.1.3 to 5.1.5 update. ModifyExamData
 * loads every profile and turns its JSON ExamArea into an array. It passes that array by ref
 * through an ordered list of remove, replace and merge strategies, and saves only profiles that
 * some strategy reported as changed. Strategies may also prefix the profile Name when one or no
 * area remains. ModifyConfigApplicationSettings inserts nginx location blocks into the node
 * template and moves the notification email scheduler settings into the JALNOTIX.Core settings
 * section of two config files.
 */
using Calvanex.Core;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Services;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Core.Update;
using System.Xml.Linq;

namespace Calvanex.UpdatePolicies.From_5_1_3_To_5_1_5
{
    [Policy(from: "5.1.3", to: "5.1.5", priority: 5, CatalogueSchemaVersion = 20, ExamSchemaVersion = 31)]
    public class Policy : PolicyBase
    {
        /// <summary>
        /// Config section names looked up by DeleteNotificationEmailSchedulerSection, both as
        /// section declarations and as element names under applicationSettings.
        /// </summary>
        private readonly string notificationEmailSchedulerSectionName = "Calvanex.Notification.Email.Scheduler.Properties.Settings";
        private readonly string jalnotixCorePropertiesSectionName = "JALNOTIX.Core.Properties.Settings";
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            // The strategies run in list order on the same array, so each sees the result of those
            // before it, and the order prevents chains. Б.1.5 becomes Б.1.4 before Б.1.6 becomes
            // Б.1.5, so a profile holding Б.1.6 ends at Б.1.5; the reverse order would carry it on
            // to Б.1.4. Likewise, Б.1.3 is moved to Б.1.18 before Б.2.11 takes the name Б.1.3.
            var areasChangeStrategies = new List<IProfileExamAreasChangeStrategy>
            {
                new RemoveExamAreaStrategy("A"),
                new RemoveExamAreaStrategy("А.2"),
                new RemoveExamAreaStrategy("А.3"),
                new RemoveExamAreaStrategy("Б.1"),
                new RemoveExamAreaStrategy("Б.2"),
                new RemoveExamAreaStrategy("Б.3"),
                new RemoveExamAreaStrategy("Б.4"),
                new RemoveExamAreaStrategy("Б.5"),
                new RemoveExamAreaStrategy("Б.6"),
                new RemoveExamAreaStrategy("Б.7"),
                new RemoveExamAreaStrategy("Б.8"),
                new RemoveExamAreaStrategy("Б.9"),
                new RemoveExamAreaStrategy("Б.10"),
                new RemoveExamAreaStrategy("Б.11"),
                new RemoveExamAreaStrategy("Б.12"),
                new RemoveExamAreaStrategy("Б.1.20"),
                new RemoveExamAreaStrategy("Б.1.21"),
                new RemoveExamAreaStrategy("Б.1.24"),
                new RemoveExamAreaStrategy("Б.1.26"),
                new RemoveExamAreaStrategy("Б.2.14"),
                new RemoveExamAreaStrategy("Б.2.17"),
                new RemoveExamAreaStrategy("Б.3.11"),
                new RemoveExamAreaStrategy("Б.3.12"),
                new RemoveExamAreaStrategy("Б.3.13"),
                new RemoveExamAreaStrategy("Б.3.14"),
                new RemoveExamAreaStrategy("Б.3.15"),
                new RemoveExamAreaStrategy("Б.3.16"),
                new RemoveExamAreaStrategy("Б.3.17"),
                new RemoveExamAreaStrategy("Б.3.18"),
                new RemoveExamAreaStrategy("Б.4.6"),
                new RemoveExamAreaStrategy("Б.7.5"),
                new RemoveExamAreaStrategy("Б.7.7"),
                new RemoveExamAreaStrategy("Б.8.7"),
                new RemoveExamAreaStrategy("Б.8.8"),
                new RemoveExamAreaStrategy("Б.8.9"),
                new RemoveExamAreaStrategy("Б.8.10"),
                new RemoveExamAreaStrategy("Б.8.11"),
                new RemoveExamAreaStrategy("Б.8.12"),
                new RemoveExamAreaStrategy("Б.8.13"),
                new RemoveExamAreaStrategy("Б.8.14"),
                new RemoveExamAreaStrategy("Б.8.15"),
                new RemoveExamAreaStrategy("Б.8.16"),
                new RemoveExamAreaStrategy("Б.8.17"),
                new RemoveExamAreaStrategy("Б.8.18"),
                new RemoveExamAreaStrategy("Б.8.19"),
                new RemoveExamAreaStrategy("Б.8.20"),
                new RemoveExamAreaStrategy("Б.9.11"),
                new RemoveExamAreaStrategy("Б.9.12"),
                new RemoveExamAreaStrategy("Б.9.13"),
                new RemoveExamAreaStrategy("Б.9.14"),
                new RemoveExamAreaStrategy("Б.9.15"),
                new RemoveExamAreaStrategy("Б.9.16"),
                new RemoveExamAreaStrategy("Б.9.17"),
                new RemoveExamAreaStrategy("Б.9.18"),
                new RemoveExamAreaStrategy("Б.9.19"),
                new RemoveExamAreaStrategy("Б.9.20"),
                new RemoveExamAreaStrategy("Б.9.21"),
                new RemoveExamAreaStrategy("Б.9.24"),
                new RemoveExamAreaStrategy("Б.9.25"),
                new RemoveExamAreaStrategy("Б.9.26"),
                new RemoveExamAreaStrategy("Б.9.27"),
                new RemoveExamAreaStrategy("Б.9.28"),
                new RemoveExamAreaStrategy("Б.9.29"),
                new RemoveExamAreaStrategy("Б.9.30"),
                new RemoveExamAreaStrategy("Б.1.2"),

                new ReplaceExamAreaStrategy("Б.1.3", "Б.1.18"),
                new ReplaceExamAreaStrategy("Б.2.11", "Б.1.3"),
                new RemoveExamAreaStrategy("Б.2.8"),
                new ReplaceExamAreaStrategy("Б.1.5", "Б.1.4"),
                new ReplaceExamAreaStrategy("Б.1.6", "Б.1.5"),
                new ReplaceExamAreaStrategy("Б.1.7", "Б.1.6"),
                new ReplaceExamAreaStrategy("Б.1.8", "Б.1.7"),
                new ReplaceExamAreaStrategy("Б.1.11", "Б.1.8"),
                new ReplaceExamAreaStrategy("Б.1.14", "Б.1.9"),
                new MergeThreeExamAreasStrategy("Б.1.15", "Б.1.29", "Б.1.28", "Б.1.10"),
                new MergeTwoExamAreasStrategy("Б.1.17", "Б.1.19", "Б.1.11"),
                new ReplaceExamAreaStrategy("Б.1.22", "Б.1.12"),
                new ReplaceExamAreaStrategy("Б.1.23", "Б.1.13"),
                new ReplaceExamAreaStrategy("Б.1.25", "Б.1.14"),
                new ReplaceExamAreaStrategy("Б.1.27", "Б.1.15"),
                new ReplaceExamAreaStrategy("Б.1.30", "Б.1.16"),
                new ReplaceExamAreaStrategy("Б.1.31", "Б.1.17"),

                new MergeTwoExamAreasStrategy("Б.2.4", "Б.2.3", newArea: "Б.2.3"),
                new ReplaceExamAreaStrategy("Б.2.6", "Б.2.4"),
                new ReplaceExamAreaStrategy("Б.2.10", "Б.2.5"),
                new ReplaceExamAreaStrategy("Б.2.18", "Б.2.6"),
                new ReplaceExamAreaStrategy("Б.2.12", "Б.2.10"),
                new MergeTwoExamAreasStrategy("Б.2.1", "Б.2.13", newArea: "Б.2.1"),
                new RemoveExamAreaStrategy("Б.2.15"),
                new RemoveExamAreaStrategy("Б.2.16"),

                new ReplaceExamAreaStrategy("Б.3.19", "Б.3.10"),

                new RemoveExamAreaStrategy("Б.6.3"),
                new RemoveExamAreaStrategy("Б.6.4"),

                new MergeTwoExamAreasStrategy("Б.7.6", "Б.7.8", "Б.7.3"),
                new ReplaceExamAreaStrategy("Б.7.9", "Б.7.4"),

                new ReplaceExamAreaStrategy("Б.8.21", "Б.8.1"),
                new ReplaceExamAreaStrategy("Б.8.22", "Б.8.2"),
                new ReplaceExamAreaStrategy("Б.8.23", "Б.8.3"),
                new ReplaceExamAreaStrategy("Б.8.24", "Б.8.4"),
                new ReplaceExamAreaStrategy("Б.8.25", "Б.8.5"),
                new ReplaceExamAreaStrategy("Б.8.26", "Б.8.6"),

                new RemoveExamAreaStrategy("Б.9.22"),
                new RemoveExamAreaStrategy("Б.9.23"),
                new ReplaceExamAreaStrategy("Б.9.31", "Б.9.3"),
                new ReplaceExamAreaStrategy("Б.9.32", "Б.9.4"),
                new RemoveExamAreaStrategy("Б.9.33"),
                new RemoveExamAreaStrategy("Б.9.34"),
                new RemoveExamAreaStrategy("Б.9.35"),
                new RemoveExamAreaStrategy("Б.9.36"),

                new RemoveExamAreaStrategy("Д"),

                new RemoveExamAreaStrategy("Г.1"),

                new RemoveExamAreaStrategy("Г.2"),
                new RemoveExamAreaStrategy("Г.3"),

                new ReplaceExamAreaStrategy("Д.1", "В.1"),
                new ReplaceExamAreaStrategy("Д.2", "В.2"),
                new ReplaceExamAreaStrategy("Д.3", "В.3"),
                new ReplaceExamAreaStrategy("Д.4", "В.4"),

                new RemoveExamAreaStrategy("Г.2.1"),

                new RemoveExamAreaStrategy("Г.3.1"),
                new RemoveExamAreaStrategy("Г.3.2"),
                new ReplaceExamAreaStrategy("Г.3.3", "Г.2.3")
            };

            //Меняем ExamAreas для профессий
            var disconnectedProfileRepo = new DisconnectedProfile515Repository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
            // Changed profiles are collected during the scan and written in one Update call
            // afterwards.
            var profilesToUpdate = new List<Profile515>();
            // GetAll runs one query over the whole table, and each Profile515 carries only Id,
            // Name and ExamArea.
            foreach (Profile515 profile in disconnectedProfileRepo.GetAll())
            {
                // Strategies that shrink or deduplicate the array replace this variable, which is
                // why it is passed by ref.
                string[] profileAreas = profile.FetchExamAreasAsArray();
                bool profileChanged = false;
                foreach (var areasChangeStrategy in areasChangeStrategies)
                {
                    // Every strategy runs even after one has changed the profile, and the flag
                    // only records that at least one did. Name prefixes can stack, since each
                    // applying strategy prefixes the current Name.
                    if (areasChangeStrategy.TryChanged(profile, ref profileAreas))
                    {
                        profileChanged = true;
                    }
                }

                if (profileChanged)
                {
                    // Writing back only here leaves unchanged profiles untouched. An array emptied
                    // by removals is stored as NULL.
                    profile.SetExamAreasFromArray(profileAreas);
                    profilesToUpdate.Add(profile);
                }
            }

            // Skips the database call when no profile changed.
            if (profilesToUpdate.Any())
            {
                // Update builds one UPDATE statement per profile, setting Name and ExamArea by Id.
                disconnectedProfileRepo.Update(profilesToUpdate.ToArray());
            }
        }

        /// <summary>
        /// Rewrites the nginx node configuration template first and then the two .NET config files.
        /// </summary>
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            // Изменить /etc/nginx/conf/node_hostname.conf.template и /etc/nginx/nginx.conf.template в Calvanex.Services, 
            // но оставить в Calvanex.ExtensionComponents для совместимости с обновлениями с предыдущих версий
            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            "   location /Admin/CreateCourse/FromFile {",
                                            "       proxy_pass {node_hostname};",
                                            "       proxy_read_timeout 18000s;",
                                            "       proxy_send_timeout 18000s;",
                                            "       client_max_body_size 12288m;",
                                            "   }",
                                        }, "location /Admin/StudyFlowREST/Upload {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // Anchored on the opening line of the block added just before. The next two calls
            // chain the same way, so this order keeps the four blocks in sequence.
            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            "   location /Admin/Employee/AddEmployeesFromLdap {",
                                            "       proxy_pass {node_hostname};",
                                            "       proxy_read_timeout 18000s;",
                                            "       proxy_send_timeout 18000s;",
                                            "   }",
                                        }, "location /Admin/CreateCourse/FromFile {", CalvanexPaths.Default.NginxNodeConfTemplate);

            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            "   location /Admin/Group/AddEmployeesFromLdap {",
                                            "      proxy_pass {node_hostname};",
                                            "      proxy_read_timeout 18000s;",
                                            "      proxy_send_timeout 18000s;",
                                            "   }",
                                        }, "location /Admin/Employee/AddEmployeesFromLdap {", CalvanexPaths.Default.NginxNodeConfTemplate);

            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            "   location /Admin/ExamsNotifications/ { ",
                                            "       proxy_pass {node_hostname};",
                                            "       proxy_read_timeout 18000s;",
                                            "       proxy_send_timeout 18000s;",
                                            "   }",
                                        }, "location /Admin/Group/AddEmployeesFromLdap {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // The protocol download location is anchored on the scorms video location rather than
            // on the chain above.
            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            @"   location ~* /Admin/ProfileResult/DownloadProtocol/([\w/.-]+) {",
                                            "      try_files /../../data/protocols_store/$1 =400;",
                                            "      error_log  logs/error.log  debug;",
                                            "   }",
                                        }, @"location ~* /!/scorms.ecp/(\d+)/*.*/(.*\.(mp4|flv))$ {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // Resolved from the executing module; null means its location is unknown.
            PlatformPaths platformPaths = PlatformPaths.OfExecutingModule();
            if (platformPaths != null)
            {
                // apiPath is the invoker config under the platform root and invokerPath is the
                // module's web.config. Both go through the same section move.
                string apiPath = Path.Combine(platformPaths.Root, "JALNOTIX.Invoker.exe.config");
                string invokerPath = Path.Combine(module.Context.Location, "web.config");
                DeleteNotificationEmailSchedulerSection(apiPath);
                DeleteNotificationEmailSchedulerSection(invokerPath);
            }
            else
            {
                // By the time this is thrown, the nginx template edits above have already been
                // applied.
                throw new InvalidOperationException("Can't modify config files - current module path isn't available (PlatformPaths.OfExecutingModule() is null).");
            }
        }

        /// <summary>
        /// Removes the scheduler section's declaration, moves its setting entries into the
        /// JALNOTIX.Core settings section, and then saves the file even when nothing was found.
        /// </summary>
        private void DeleteNotificationEmailSchedulerSection(string filePath)
        {
            // XDocument.Load throws when the file is missing, so both callers need their paths to
            // exist.
            var xmlDocument = XDocument.Load(filePath);

            // Descendants also finds a declaration nested inside a sectionGroup, not only direct
            // children of configSections.
            XElement configSections = xmlDocument.Elements("configuration").Elements("configSections")
                .Descendants("section").FirstOrDefault(os => (string) os.Attribute("name") == notificationEmailSchedulerSectionName);
            // -- Удаляем секцию в configSections, если присутствует
            if (configSections != null)
            {
                // Where JALNOTIX.Core.Properties.Settings is not declared, the declaration is
                // renamed to it instead, so the settings moved below stay declared.
                if (xmlDocument.Elements("configuration").Elements("configSections").Descendants("section").Any(os => (string) os.Attribute("name") == jalnotixCorePropertiesSectionName))
                {
                    // Both declarations exist, so the scheduler one is simply dropped.
                    configSections.Remove();
                }
                else
                {
                    // Only the name attribute changes, so the declaration keeps its element and
                    // its type attribute.
                    configSections.SetAttributeValue("name", jalnotixCorePropertiesSectionName);
                }
            }

            // -- Переносим секцию Calvanex.Notification.Email.Scheduler.Properties.Settings в JALNOTIX.Core.Properties.Settings, если присутствует
            XElement notificationSettings = xmlDocument.Elements("configuration").Elements("applicationSettings").Elements(notificationEmailSchedulerSectionName).FirstOrDefault();
            // Holds the JALNOTIX.Core.Properties.Settings element under applicationSettings, the
            // target of the move, or null when it is absent.
            XElement notificationSchedulerSettings = xmlDocument.Elements("configuration").Elements("applicationSettings").Elements(jalnotixCorePropertiesSectionName).FirstOrDefault();
            if (notificationSettings != null)
            {
                if (notificationSchedulerSettings == null)
                {
                    notificationSchedulerSettings = new XElement(jalnotixCorePropertiesSectionName);
                    // A missing target is created right before the old element, so the moved
                    // settings stay in the same place in the file.
                    notificationSettings.AddBeforeSelf(notificationSchedulerSettings);
                }

                foreach (XElement section in notificationSettings.Descendants("setting"))
                {
                    // Each setting still has a parent, so Add attaches a copy. The originals leave
                    // with their element below, which also keeps the source from changing while
                    // the loop enumerates it.
                    notificationSchedulerSettings.Add(section);
                }

                notificationSettings.Remove();
            }

            xmlDocument.Save(filePath);
        }
    }

    /// <summary>
    /// Profile row for this migration, with ExamArea kept as the raw JSON text stored in the
    /// database.
    /// </summary>
    public class Profile515
    {
        public int Id { get; set; }

        public string ExamArea { get; set; }

        public string Name { get; set; }

        public string[] FetchExamAreasAsArray()
        {
            // Blank text gives an empty array. Anything else must be a JSON array of strings, for
            // example ["Б.1.3","Б.2.1"].
            return string.IsNullOrWhiteSpace(this.ExamArea) ? new string[] { } : JsonSerializer.DeserializeFromString<string[]>(this.ExamArea);
        }

        public void SetExamAreasFromArray(string[] areas)
        {
            // A null or empty array clears ExamArea to null, which the repository writes as SQL
            // NULL instead of an empty JSON array.
            this.ExamArea = (areas == null || areas.Length == 0) ? null : JsonSerializer.SerializeToString(areas);
        }
    }

    public class MergeTwoExamAreasStrategy : IProfileExamAreasChangeStrategy
    {
        protected readonly string _areaToMerge1;
        protected readonly string _areaToMerge2;
        protected readonly string _newArea;

        /// <summary>
        /// Inputs are trimmed here and entries are trimmed before comparison, so stray spaces in
        /// the stored JSON still match.
        /// </summary>
        public MergeTwoExamAreasStrategy(string areaToMerge1, string areaToMerge2, string newArea)
        {
            _areaToMerge1 = areaToMerge1.Trim();
            _areaToMerge2 = areaToMerge2.Trim();
            _newArea = newArea.Trim();
        }

        /// <summary>
        /// Example: [Б.1.17, Б.1.19] becomes [Б.1.11, Б.1.11], and Distinct leaves [Б.1.11]. With a
        /// single area remaining, the name becomes Б.1.11 (Name).
        /// </summary>
        public bool TryChanged(Profile515 profile, ref string[] currentProfileAreas)
        {
            bool changed = false;
            for (int i = 0; i < currentProfileAreas.Length; i++)
            {
                string area = currentProfileAreas[i].Trim();
                // Non-matching entries are kept as stored, without trimming.
                if (IsAreaNotToMerge(area))
                {
                    continue;
                }

                currentProfileAreas[i] = this._newArea;
                changed = true;
            }

            // Distinct runs even when nothing matched, so existing duplicates leave the array. The
            // returned flag stays false in that case, and the caller then does not save the
            // profile.
            currentProfileAreas = currentProfileAreas.Distinct().ToArray();
            if (changed && currentProfileAreas.Length == 1) // Поменили название, если нету других областей
            {
                profile.Name = this._newArea + " (" + profile.Name + ")";
            }

            return changed;
        }

        /// <summary>
        /// Virtual so MergeThreeExamAreasStrategy can widen the match to a third area.
        /// </summary>
        protected virtual bool IsAreaNotToMerge(string area)
        {
            return area != this._areaToMerge1 && area != this._areaToMerge2;
        }
    }

    public class RemoveExamAreaStrategy : IProfileExamAreasChangeStrategy
    {
        private readonly string _area;

        public RemoveExamAreaStrategy(string area)
        {
            _area = area.Trim();
        }

        public bool TryChanged(Profile515 profile, ref string[] currentProfileAreas)
        {
            // Drops every entry equal to the area after trimming, not just the first one.
            var resultAreas = currentProfileAreas.Where(a => a.Trim() != this._area).ToArray();
            // Equal lengths mean nothing matched, and the array is left as it was.
            if (resultAreas.Length == currentProfileAreas.Length)
            {
                return false;
            }

            // When the last area goes, the name gets a fixed prefix, and once saved, ExamArea
            // becomes NULL.
            if (resultAreas.Length == 0)
            {
                profile.Name = "Недействующий (" + profile.Name + ")";
            }

            currentProfileAreas = resultAreas;
            return true;
        }
    }

    public class ReplaceExamAreaStrategy : IProfileExamAreasChangeStrategy
    {
        private readonly string _oldArea;
        private readonly string _newArea;

        public ReplaceExamAreaStrategy(string oldArea, string newArea)
        {
            _oldArea = oldArea.Trim();
            _newArea = newArea.Trim();
        }

        /// <summary>
        /// Only the first matching entry is replaced before returning. The name is prefixed only
        /// when that entry is the profile's sole area: [Д.1] becomes [В.1] and Name becomes В.1
        /// (Name).
        /// </summary>
        public bool TryChanged(Profile515 profile, ref string[] currentProfileAreas)
        {
            for (int i = 0; i < currentProfileAreas.Length; i++)
            {
                if (currentProfileAreas[i].Trim() != this._oldArea)
                {
                    continue;
                }

                currentProfileAreas[i] = this._newArea;
                if (currentProfileAreas.Length == 1)
                {
                    profile.Name = this._newArea + " (" + profile.Name + ")";
                }

                return true;
            }

            return false;
        }
    }
}
