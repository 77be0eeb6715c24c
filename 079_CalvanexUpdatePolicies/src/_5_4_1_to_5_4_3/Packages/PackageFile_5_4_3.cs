/*
 * File node of a package tree: protobuf fills its name, parent, and offset and length fields. The
 * deserialization callback then stores the package name and crypto service taken from the context.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    /// <summary>
    /// Представляет собой файл в пакете.
    /// </summary>
    [ProtoContract]
    public class PackageFile_5_4_3 : PackageMember_5_4_3
    {
        private ICryptoService_5_4_3 _cryptoService;
        private String _packageName;

        PackageFile_5_4_3() { }

        [OnDeserialized]
        protected virtual void OnDeserialized(SerializationContext context)
        {
            // Any other context object leaves both fields null.
            var deserializationContext = context.Context as DeserializationContext_5_4_3;
            if (deserializationContext != null)
            {
                _cryptoService = deserializationContext.CryptoService;
                _packageName = deserializationContext.FileName;
            }
        }

        [ProtoMember(3)]
        int Offset;

        [ProtoMember(4)]
        int Length;

        [ProtoMember(5)]
        long OffsetLong;

        [ProtoMember(6)]
        long LengthLong;

        /// <summary>
        /// The long field wins unless it is zero: LengthLong 0 with Length 500 gives 500, while
        /// LengthLong 70000 gives 70000.
        /// </summary>
        public long GetLength()
        {
            return LengthLong == 0 ? Length : LengthLong;
        }

        public long GetOffset()
        {
            return OffsetLong == 0 ? Offset : OffsetLong;
        }

        /// <summary>
        /// Вычисляет абсолютный путь к узлу, начиная от корня каталога.
        /// Пример: "root/folder/index.html"
        /// </summary>
        public override string Path
        {
            get
            {
                // Unlike a directory there is no root case, so ParentDirectory must be set; a
                // child of the root gives '/name'.
                return string.Join("/", ParentDirectory.Path, Name);
            }
        }

        public override PackageMemberType_5_4_3 Type
        {
            get { return PackageMemberType_5_4_3.File; }
        }
    }
}
