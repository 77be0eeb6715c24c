/*
 * Base class of the briefing update policies. It picks each policy's migration script by
 * namespace. After the module loads, it merges two config files: the invoker's exe config and the
 * module's web.config. Each is merged with its .new.config counterpart, and the result is written
 * over the old path. The merge starts from the new file and carries over the old file's section
 * declarations and application settings. Old setting values win over new ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies
{
    public class PolicyBase : Calvanex.Core.Update.PolicyBase
    {
        protected override string GetMigrationScriptName()
        {
            var type = GetType();
            // GetType gives the derived policy type. So a policy in namespace
            // Calvanex.Briefing.UpdatePolicies.From_3_6_2_To_3_6_3 uses
            // "Calvanex.Briefing.UpdatePolicies.From_3_6_2_To_3_6_3.MigrationScript.sql".
            return String.Format("{0}.MigrationScript.sql", type.Namespace);
        }

        public override void AfterModuleLoaded(IModule module)
        {
            base.AfterModuleLoaded(module);          

            var platformPaths = PlatformPaths.OfExecutingModule();

            if (platformPaths != null)
            {
                var oldConsoleAppPath = Path.Combine(platformPaths.Root, "JALNOTIX.Invoker.exe.config");
                var oldResultAppPath = Path.Combine(module.Context.Location, "web.config"); ;

                // ChangeExtension replaces only the last extension, so "web.config" becomes
                // "web.new.config" and "JALNOTIX.Invoker.exe.config" becomes
                // "JALNOTIX.Invoker.exe.new.config".
                var newConsoleAppPath = Path.ChangeExtension(oldConsoleAppPath, ".new.config");
                var newResultAppPath = Path.ChangeExtension(oldResultAppPath, ".new.config");

                MergeConfigApplicationSettings(oldConsoleAppPath, newConsoleAppPath, oldConsoleAppPath);
                MergeConfigApplicationSettings(oldResultAppPath, newResultAppPath, oldResultAppPath);
            }
            else
            {
                throw new InvalidOperationException("Can't merge config files - current module path isn't available (PlatformPaths.OfExecutingModule() is null).");
            }
        }

        /// <summary>
        /// The new file must exist. If the old file is missing, the new file is copied to the
        /// result unchanged.
        /// </summary>
        protected void MergeConfigApplicationSettings(String oldConfigPath, String newConfigPath, String resultConfigPath)
        {
            if (String.IsNullOrWhiteSpace(oldConfigPath))
            {
                throw new ArgumentException("'oldConfigPath' is null or empty string");
            }

            if (String.IsNullOrWhiteSpace(newConfigPath))
            {
                throw new ArgumentException("'newConfigPath' is null or empty string");
            }

            if (String.IsNullOrWhiteSpace(resultConfigPath))
            {
                throw new ArgumentException("'resultConfigPath' is null or empty string");
            }

            if (!File.Exists(newConfigPath))
            {
                throw new InvalidOperationException(String.Format("File '{0}' does not exist.", newConfigPath));
            }

            if (!File.Exists(oldConfigPath))
            {
                File.Copy(newConfigPath, resultConfigPath, true);
                return;
            }

            XDocument newConfig = XDocument.Load(newConfigPath);

            XDocument oldConfig = XDocument.Load(oldConfigPath);

            // Settings are merged first and sections second. Both write into newConfig, which is
            // then saved over the result path.
            MergeSettings(newConfig, oldConfig);
            MergeSections(newConfig, oldConfig);
            newConfig.Save(resultConfigPath);
        }

        /// <summary>
        /// For each section declared anywhere under the old configSections, this looks for a
        /// section with the same name attribute at the same place in the new file. A nested section
        /// is looked up under new elements that have the same element name as its old parent.
        /// Sections found in both files are left as the new file has them.
        /// </summary>
        protected void MergeSections(XDocument newConfig, XDocument oldConfig)
        {
            var newConfigSections = newConfig.Elements("configuration").Elements("configSections");
            var oldConfigSections = oldConfig.Elements("configuration").Elements("configSections").Descendants("section");
            foreach (var oldSection in oldConfigSections)
            {
                var isTopLevelSection = oldSection.Parent.Name == "configSections";
                // The parent is matched by element name, not by its name attribute, so any group
                // element of that kind counts.
                var newConfigSection = (isTopLevelSection ? newConfigSections : newConfigSections.Elements(oldSection.Parent.Name)).Elements("section").FirstOrDefault(os => (string)os.Attribute("name") == (string)oldSection.Attribute("name"));

                if (newConfigSection == null && isTopLevelSection)
                {
                    newConfigSections.First().Add(oldSection);
                }
                else if(newConfigSection == null)
                {
                    var sectionGroups = newConfigSections.Elements().Where(os => (string)os.Attribute("name") == (string)oldSection.Parent.Attribute("name"));
                    if(sectionGroups.Any())
                    {
                        sectionGroups.First().Add(oldSection);
                    }
                    else
                    {
                        // The whole old group is copied. For a second missing section of the same
                        // group, the lookup above then finds it in the copy, so it is not added
                        // twice. LINQ to XML clones elements that already have a parent, so the
                        // old document is not changed while it is being iterated.
                        newConfigSections.FirstOrDefault().Add(oldSection.Parent);
                    }
                }
            }
        }

        /// <summary>
        /// Each old setting is looked up by name attribute under the new element that has the same
        /// element name as the old setting's parent. A missing setting is appended to that element
        /// if it exists. Otherwise the whole old parent is added to the first applicationSettings.
        /// </summary>
        protected void MergeSettings(XDocument newConfig, XDocument oldConfig)
        {
            var newConfigApplicationSettings = newConfig.Elements("configuration").Elements("applicationSettings");
            var oldConfigApplicationSettings = oldConfig.Elements("configuration").Elements("applicationSettings").Descendants("setting");
            foreach (var oldSetting in oldConfigApplicationSettings)
            {
                var newSetting = newConfigApplicationSettings.Elements(oldSetting.Parent.Name).Elements("setting").FirstOrDefault(os => (string)os.Attribute("name") == (string)oldSetting.Attribute("name"));
                if (newSetting == null)
                {
                    var settings = newConfigApplicationSettings.Elements(oldSetting.Parent.Name);
                    if (settings.Any())
                    {
                        settings.First().Add(oldSetting);
                    }
                    else
                    {
                        newConfigApplicationSettings.FirstOrDefault().Add(oldSetting.Parent);
                    }
                }
                else
                {
                    // Only the value child is replaced, so the other attributes and elements of
                    // the new setting stay as the new file has them.
                    newSetting.SetElementValue("value", oldSetting.Element("value").Value);
                }
            }
        }
    }
}
