/*
 * A directory node in a package catalogue tree, holding named child files and directories that
 * protobuf serializes. Paths are '/'-separated and resolved from this node downward, and name
 * lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Calvanex.Courses.Package
{
    [ProtoContract]
    public class PackageDirectory : PackageMember
    {
        public PackageDirectory()
        {
            // Case-insensitive keys make 'Img' and 'img' the same entry.
            _children = new Dictionary<string, PackageMember>(StringComparer.OrdinalIgnoreCase);
        }

        public PackageDirectory(string name, PackageDirectory parentDirectory)
            : this()
        {
            ParentDirectory = parentDirectory;
            Name = name;
        }

        [ProtoMember(3)]
        private Dictionary<string, PackageMember> _children;

        /// <summary>
        /// A member whose name already exists replaces the old one instead of throwing.
        /// </summary>
        public void Add(PackageMember member)
        {
            if (!_children.ContainsKey(member.Name))
                _children.Add(member.Name, member);
            else
                _children[member.Name] = member;
        }

        public bool HasFile(string path)
        {
            return GetFile(path) != null;
        }

        public bool HasDirectory(string path)
        {
            return GetDirectory(path) != null;
        }

        /// <summary>
        /// Leading and trailing slashes are ignored: 'a/b/c.txt' resolves directory 'a/b', then
        /// looks up c.txt there. Returns null if any part is missing or the final name is a
        /// directory.
        /// </summary>
        public PackageFile GetFile(string path)
        {
            path = path.Trim('/');
            PackageMember result;
            int index = path.LastIndexOf('/');
            if (index == -1)
            {
                if (!_children.TryGetValue(path, out result)) return null;
                else return result as PackageFile;
            }
            else
            {
                string directory = path.Substring(0, index);
                var dir = GetDirectory(directory);

                if (dir == null) return null;
                else
                {
                    string fileName = path.Substring(index + 1);
                    return dir.GetFile(fileName);
                }
            }
        }

        /// <summary>
        /// Empty segments are dropped, so '', '/' and 'a//b' work. An empty path returns this
        /// directory, and a segment naming a file yields null.
        /// </summary>
        public PackageDirectory GetDirectory(string path)
        {
            var dirNames = path.Split(new []{'/'}, StringSplitOptions.RemoveEmptyEntries);
            var directory = this;

            foreach (var dirName in dirNames)
            {
                PackageMember member;
                if (!directory._children.TryGetValue(dirName, out member)) return null;

                directory = member as PackageDirectory;
                if (directory == null) return null;
            }

            return directory;
        }

        public IEnumerable<PackageMember> Members
        {
            get { return _children.Values; }
        }

        /// <summary>
        /// The root has no parent and an empty path, so its children get '/a', '/a/b' and so on.
        /// </summary>
        public override string Path
        {
            get
            {
                if (ParentDirectory == null) return string.Empty;
                else return string.Join("/", ParentDirectory.Path, Name);
            }
        }

        public override PackageMemberType Type
        {
            get { return PackageMemberType.Directory; }
        }
    }
}
