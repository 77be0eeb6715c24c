using ProtoBuf;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    /// <summary>
    /// Абстрактный базовый класс для файлов и каталогов.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(PackageDirectory_5_4_3))]
    [ProtoInclude(200, typeof(PackageFile_5_4_3))]
    public abstract class PackageMember_5_4_3
    {
        protected PackageMember_5_4_3()
        {
        }

        [ProtoMember(1)]
        public virtual string Name { get; protected set; }

        [ProtoMember(2, AsReference = true)]
        public PackageDirectory_5_4_3 ParentDirectory { get; protected set; }

        /// <summary>
        /// Вычисляет абсолютный путь к узлу, начиная от корня каталога.
        /// Пример: "root/folder/index.html"
        /// </summary>
        public abstract string Path { get; }

        public override string ToString()
        {
            return Name;
        }

        public abstract PackageMemberType_5_4_3 Type { get; }
    }
}
