/*
 * Loads course-package materials of one kind from files and remembers them by absolute path.
 * Derived classes name the directory and file extension and build the facade from an
 * ICoursePackageReader. Load normalizes the path and tries the cache through CoursesCache.
 * Otherwise it opens the file with a reader built on the crypto service, which is a pass-through
 * NoEncryptionCryptoService unless overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Courses.Caching;

namespace Calvanex.Briefing
{
    public abstract class MaterialLoaderBase<T> : IMaterialLoader<T>
        where T : class, IUnique
    {
        string _materialsDir;
        IDictionary<string, IUnique> _materialsCache;
        ICryptoService _cryptoService;
        protected abstract string MaterialsDirectory { get; }
        protected abstract string MaterialExtension { get; }

        protected abstract T CreateFacade(ICoursePackageReader reader);

        /// <summary>
        /// MaterialsDirectory and CreateCryptoService run here, before any derived constructor
        /// body, so overrides must not rely on state set in that body.
        /// </summary>
        protected MaterialLoaderBase()
        {
            _materialsDir = Path.Combine(PlatformPaths.Default.Root, MaterialsDirectory);
            _materialsCache = new Dictionary<string, IUnique>();
 
            _cryptoService = CreateCryptoService();
        }

        protected virtual string ToAbsolutePath(string path)
        {
            // A path with no directory separator is taken as a bare file name: "intro" becomes the
            // materials directory combined with "intro", plus MaterialExtension. A name that
            // already ends in the extension gets nothing added.
            if (path.IndexOf(Path.DirectorySeparatorChar) == -1)
            {
                path = Path.Combine(_materialsDir, path);
            }
            if (!path.EndsWith(MaterialExtension))
            {
                path += MaterialExtension;
            }

            return path;
        }

        protected virtual ICryptoService CreateCryptoService()
        {
            return new NoEncryptionCryptoService();
        }

        protected virtual ICoursePackageReader CreateReader(string path)
        {
            return new EcpCoursePackageReader(path, _cryptoService);
        }


        /// <summary>
        /// Загружает материал по полному пути до файла
        /// </summary>
        /// <param name="path">абсолютный путь до файла, или только имя файла, тогда, путь будет составлен из значения в свойстве materialsDir</param>
        /// <returns></returns>
        public T Load(string path)
        {
            if (String.IsNullOrEmpty(path))
                return default(T);

            path = ToAbsolutePath(path);
            T facade = default(T);
            IUnique p;
            // The cache holds only Id and Version. If CoursesCache.ObtainObject yields nothing of
            // type T, the file is read again.
            if (_materialsCache.TryGetValue(path, out p))
            {
                facade = CoursesCache.ObtainObject(p) as T;
            }
            if (facade != null)
            {
                return facade;
            }


            if (!File.Exists(path))
            {
                return default(T);
            }

            var reader = CreateReader(path);

            try
            {
                facade = CreateFacade(reader);
            }
            catch (Exception)
            {
                // The reader is disposed here only when CreateFacade throws. A failed load returns
                // null and leaves the cache untouched.
                reader.Dispose();
                return default(T);
            }
            _materialsCache[path] = new UniqueObject(facade.Id, facade.Version);
            return facade;

        }

    }
}
