/*
 * Extends the catalogue serializer so a course's version and type come from storage lookups by
 * course code. A course whose lookup yields no info gets a null version and is dropped from
 * parsing.
 */
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Domain.Catalogue;
using System.IO;

namespace Calvanex.Courses.Generation.InfoPath
{
    public class InfoPathStorageCatalogueSerializer : InfoPathCatalogueSerializer
    {
        protected StorageInfo[] Storages { get; private set; }

        public InfoPathStorageCatalogueSerializer(MaterialType materialType, params StorageInfo[] storages)
            : base(materialType)
        {
            Storages = storages;
        }

        protected override UniqueObject GetMaterialVersion(string code)
        {
            StorageCourseInfo info = GetStorageInfoBy(code);
            return info?.GetVersion();
        }

        protected override MaterialType GetMaterialType(string code)
        {
	        var info = GetStorageInfoBy(code);
	        // Only info flagged as training switches the type to Training; missing info falls back
	        // to the constructor's type.
	        if (info == null || info.IsTraining == false)
	        {
		        return this.MaterialType;
	        }

	        return MaterialType.Training;
        }

        /// <summary>
        /// Searches storages in order and stops at the first info whose directory exists; otherwise
        /// it returns whatever the last storage gave, possibly null, and null when there are no
        /// storages.
        /// </summary>
        private StorageCourseInfo GetStorageInfoBy(string code)
        {
            StorageCourseInfo info = null;
            foreach (StorageInfo storage in Storages)
            {
                info = storage.GetStorageCourseInfo(code);
                if (info != null && Directory.Exists(info.DirectoryPath))
                {
                    break;
                }
            }
            return info;
        }
    }
}
