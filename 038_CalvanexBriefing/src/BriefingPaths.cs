/*
 * Resolves the directories where the briefing module keeps its data, all under
 * PlatformPaths.Default.Root. Each base directory is computed once through a Lazy, and the first
 * read of a property creates the directory if it is missing. The Update* properties place a folder
 * with the same name inside the update directory. ActivationUtil points at an executable inside
 * utils.
 */
using System;
using System.IO;
using System.Web;
using JALNOTIX.Core;

namespace Calvanex.Briefing
{
    public static class BriefingPaths
    {
        /// <summary>
        /// In its default thread-safe mode, Lazy runs each factory at most once, even on concurrent
        /// first access. If creating the directory throws, that exception is cached and rethrown on
        /// every later read.
        /// </summary>
        private static readonly Lazy<String> _evidences = new Lazy<String>(() => GetDirectoryPath("evidences"));
        private static readonly Lazy<String> _instructions = new Lazy<String>(() => GetDirectoryPath("instructions"));
        private static readonly Lazy<String> _incidents = new Lazy<String>(() => GetDirectoryPath("incidents"));
        private static readonly Lazy<String> _briefings = new Lazy<String>(() => GetDirectoryPath("briefings"));
        private static readonly Lazy<String> _update = new Lazy<String>(() => GetDirectoryPath("update"));
        private static readonly Lazy<String> _journals = new Lazy<String>(() => GetDirectoryPath("journals"));
        private static readonly Lazy<String> _schedules = new Lazy<String>(() => GetDirectoryPath("schedules"));
        private static readonly Lazy<String> _documents = new Lazy<String>(() => GetDirectoryPath("documents"));
        private static readonly Lazy<String> _utils = new Lazy<String>(() => GetDirectoryPath("utils"));

        public static String ActivationUtil
        {
            get
            {
                // Yields <root>/utils/ActivationUtil/ActivationUtil, with ".exe" added on Windows.
                // Only the utils directory is created, not the tool's folder or file.
                return Path.Combine(_utils.Value, "ActivationUtil", "ActivationUtil" + (Platform.IsWindows ? ".exe" : ""));
            }
        }
        
        public static String Documents
        {
            get
            {
                return _documents.Value;
            }
        }

        public static String Evidences
        {
            get
            {
                return _evidences.Value;
            }
        }
        
        public static String Instructions
        {
            get
            {
                return _instructions.Value;
            }
        }

        public static String Incidents
        {
            get
            {
                return _incidents.Value;
            }
        }
        
        public static String Briefings
        {
            get
            {
                return _briefings.Value;
            }
        }

        public static String Update
        {
            get
            {
                return _update.Value;
            }
        }

        public static String Journals
        {
            get
            {
                return _journals.Value;
            }
        }

        public static String Schedules
        {
            get
            {
                return _schedules.Value;
            }
        }

        public static String UpdateEvidences
        {
            get
            {
                // Path.GetFileName takes the last segment of the evidences path, so this gives
                // <root>/update/evidences. Reading it creates <root>/update and <root>/evidences,
                // but not the nested folder itself.
                return Path.Combine(BriefingPaths.Update, Path.GetFileName(BriefingPaths.Evidences));
            }
        }

        public static String UpdateInstructions
        {
            get
            {
                return Path.Combine(BriefingPaths.Update, Path.GetFileName(BriefingPaths.Instructions));
            }
        }

        public static String UpdateIncidents
        {
            get
            {
                return Path.Combine(BriefingPaths.Update, Path.GetFileName(BriefingPaths.Incidents));
            }
        }

        public static String UpdateBriefings
        {
            get
            {
                return Path.Combine(BriefingPaths.Update, Path.GetFileName(BriefingPaths.Briefings));
            }
        }

        public static String UpdateJournals
        {
            get
            {
                return Path.Combine(BriefingPaths.Update, Path.GetFileName(BriefingPaths.Journals));
            }
        }
        
        private static String GetDirectoryPath(string name)
        {
            // Every lazy path above is rooted here, so all of them move together when the platform
            // root changes.
            String fullPath = Path.Combine(PlatformPaths.Default.Root, name);

            if (!Directory.Exists(fullPath))
            {
                // CreateDirectory also creates any missing parent directories, including the root.
                Directory.CreateDirectory(fullPath);
            }

            return fullPath;
        }
    }
}
