/*
 * Directory node of a package tree, deserialized by protobuf with its children held in a
 * name-keyed dictionary. Paths are built by walking parent links up to the root, and a recursive
 * search looks for files by extension.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    [ProtoContract]
    public class PackageDirectory_5_4_3 : PackageMember_5_4_3
    {
        [ProtoMember(3)]
        Dictionary<string, PackageMember_5_4_3> _children;

        public PackageDirectory_5_4_3()
        {
            // Names compare case-insensitively, so 'Index.html' and 'index.html' cannot be two
            // separate children.
            _children = new Dictionary<string, PackageMember_5_4_3>(StringComparer.OrdinalIgnoreCase);
        }

        public PackageDirectory_5_4_3(string name, PackageDirectory_5_4_3 parentDirectory)
            : this()
        {
            ParentDirectory = parentDirectory;
            Name = name;
        }

        /// <summary>
        /// Возвращает только дочерние узлы папки.
        /// </summary>
        public IEnumerable<PackageMember_5_4_3> Members
        {
            get { return _children.Values; }
        }

        /// <summary>
        /// Вычисляет абсолютный путь к узлу, начиная от корня каталога.
        /// Пример: "root/folder/index.html"
        /// Корень пакета всегда отображается, как пустая строка "".
        /// </summary>
        public override string Path
        {
            get
            {
                if (ParentDirectory == null) return string.Empty;
                // The root gives "", so a child 'a' of the root yields '/a' and its child 'b'
                // yields '/a/b'.
                return string.Join("/", ParentDirectory.Path, Name);
            }
        }

        public bool AnyFilesByExtensions(string excludeFolder, params string[] extensions)
        {
            // Returns true when a direct child's key ends with any given extension
            // (case-sensitive), the child is a file, and its path lacks excludeFolder. Otherwise
            // every subdirectory is searched depth first.
            return _children
               .Any(n => extensions.Any(e => n.Key.EndsWith(e)) && n.Value is PackageFile_5_4_3 && !(n.Value as PackageFile_5_4_3).Path.Contains(excludeFolder))
               || _children
                   .Select(c => c.Value)
                   .OfType<PackageDirectory_5_4_3>()
                   .Any(d => d.AnyFilesByExtensions(excludeFolder, extensions));
        }

        public override PackageMemberType_5_4_3 Type
        {
            get { return PackageMemberType_5_4_3.Directory; }
        }
    }
}
