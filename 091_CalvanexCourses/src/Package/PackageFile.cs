/*
 * A file entry in a package catalogue: an offset and length into the package file, plus what is
 * needed to open and decrypt it. Entries made by the writer get the crypto service and package
 * file name in the constructor. Entries loaded by EcpCoursePackageReader get them in
 * OnDeserialized, since only the name, parent, offset and length are serialized. Each Open call
 * opens its own handle on the package file, and the caller disposes the returned stream.
 */
using System;
using System.Linq;
using System.IO;
using ProtoBuf;
using Calvanex.Courses.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace Calvanex.Courses.Package
{
    using ICryptoService = Calvanex.Courses.Security.ICryptoService;

    [ProtoContract]
    public class PackageFile : PackageMember
    {
        private PackageFile()
        {
        }

        public PackageFile(string name, int offset, int length, PackageDirectory directory, ICryptoService cryptoService, string packageName)
        {
            Name = name;
            Length = length;
            Offset = offset;
            ParentDirectory = directory;
            _packageName = packageName;
            _cryptoService = cryptoService;
        }

        /// <summary>
        /// Makes an alias under another name that shares offset, length and parent.
        /// </summary>
        public PackageFile(string name, PackageFile file) : this(name, file.Offset, file.Length, file.ParentDirectory, file._cryptoService, file._packageName) { }

        private const int BlockSize = 65536;

        private ICryptoService _cryptoService;
        private string _packageName;

        /// <summary>
        /// Without a DeserializationContext, the crypto service and package name stay null and
        /// opening the file fails.
        /// </summary>
        [OnDeserialized]
        protected virtual void OnDeserialized(SerializationContext context)
        {
            //restore context from serialization context
            var ctx = context.Context as DeserializationContext;
            if (ctx != null)
            {
                _cryptoService = ctx.CryptoService;
                _packageName = ctx.FileName;
            }
        }

        public Stream Open()
        {
            var input = File.Open(_packageName, FileMode.Open, FileAccess.Read, FileShare.Read);
            var sourceStream = new ChildCryptoStream(input, Offset, Length);
            // The buffer is max(2048, Length): a 500-byte file gets 2048, a 100000-byte file
            // 100000.
            var bufferedStream = new BufferedStream(sourceStream, Math.Max(2048, Length));
            
            return new CryptoStream(bufferedStream, _cryptoService.CreateCryptoTransform(CryptoDirection.Decrypt), CryptoStreamMode.Read);
        }

        /// <summary>
        /// Same as Open without the buffer layer; AsObject uses it.
        /// </summary>
        public Stream OpenUnbuffered()
        {
            var input = File.Open(_packageName, FileMode.Open, FileAccess.Read, FileShare.Read);
            var sourceStream = new ChildCryptoStream(input, Offset, Length);

            return new CryptoStream(sourceStream, _cryptoService.CreateCryptoTransform(CryptoDirection.Decrypt), CryptoStreamMode.Read);
        }

        /// <summary>
        /// The file's stored (still encrypted) bytes, to be copied as they are into another package.
        /// </summary>
        public Stream OpenPurePart()
        {
            var input = File.Open(_packageName, FileMode.Open, FileAccess.Read, FileShare.Read);
            return new ChildCryptoStream(input, Offset, Length);
        }

        /// <summary>
        /// Offset of the file's data in the package (a tickets file's marker byte stands just before it).
        /// </summary>
        public long GetOffset()
        {
            return Offset;
        }

        public TObject AsObject<TObject>()
        {
            // Decrypts and protobuf-deserializes the content, disposing the stream afterwards.
            using(var stream = OpenUnbuffered())
                return Serializer.Deserialize<TObject>(stream);
        }

        [ProtoMember(3)]
        public int Offset { get; private set; }
        [ProtoMember(4)]
        public int Length { get; private set; }

        /// <summary>
        /// Reads the byte just before Offset, the marker WriteObject writes for tickets entries: 0
        /// means deleted, nonzero means present. For entries without that marker, the byte belongs
        /// to other data.
        /// </summary>
        public bool Deleted
        {
            get
            {
                //assert if physical deletion flag is set
                using (var file = File.Open(_packageName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = new BinaryReader(file))
                {
                    file.Seek(Offset - 1, SeekOrigin.Begin);
                    return !reader.ReadBoolean();
                }
            }
        }

        /// <summary>
        /// Joins the name to the parent's path, so x.png in root-level directory img gives
        /// '/img/x.png'.
        /// </summary>
        public override string Path
        {
            get { return string.Join("/", ParentDirectory.Path, Name); }
        }

        public override PackageMemberType Type
        {
            get { return PackageMemberType.File; }
        }
    }
}
