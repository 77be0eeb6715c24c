/*
 * Reads an encrypted course package. The constructor opens the file and reads two 4-byte header
 * values, the offsets of the courses and tickets catalogues. Each catalogue is decrypted and
 * deserialized only when OpenPartition first asks for it. The resulting PackageFile entries then
 * open the same file themselves to read their data.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Data.OleDb;
using Calvanex.Courses;
using Calvanex.Courses.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Calvanex.Courses.Package
{
    using ICryptoService = Calvanex.Courses.Security.ICryptoService;

    public class EcpCoursePackageReader : ICoursePackageReader, IDisposable
    {
        private Stream _file;
        private BinaryReader _reader;
        private ICryptoService _cryptoService;
        private uint _coursesCatalogueOffset;
        private uint _ticketsCatalogueOffset;
        private string _fileName;
        
        private Lazy<PackageDirectory> _coursesCatalogue;
        private Lazy<PackageDirectory> _ticketsCatalogue;

        public EcpCoursePackageReader(string fileName, ICryptoService cryptoService)
        {
            _fileName = fileName;
            _cryptoService = cryptoService;
            // Read-only with FileShare.Read, so PackageFile streams and other readers can open the
            // same file while this one is alive.
            _file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32768, FileOptions.RandomAccess);
            _reader = new BinaryReader(_file);

            // If the file is shorter than the 8-byte header, the stream is closed before the
            // exception propagates, because the caller never gets an object to dispose.
            try
            {
                _coursesCatalogueOffset = _reader.ReadUInt32();
                _ticketsCatalogueOffset = _reader.ReadUInt32();
            }
            catch
            {
                _file.Dispose();
                throw;
            }

            // Lazy defers each catalogue read until first use and then caches it; the header
            // offsets are uint and are cast to int here.
            _coursesCatalogue = new Lazy<PackageDirectory>(() => ReadCatalogue((int)_coursesCatalogueOffset));
            _ticketsCatalogue = new Lazy<PackageDirectory>(() => ReadCatalogue((int)_ticketsCatalogueOffset));
        }

        protected virtual PackageDirectory ReadCatalogue(int offset)
        {
            //read and decrypt catalogue
            using (var ms = new MemoryStream())
            {
                using (var ts = new TransitionStream(ms))
                using (var cs = new CryptoStream(ts, _cryptoService.CreateCryptoTransform(CryptoDirection.Decrypt), CryptoStreamMode.Write))
                {
                    // At the offset sits a 4-byte length followed by that many encrypted bytes, as
                    // FinalizePartition writes them; they are decrypted into ms.
                    _file.CopyToWithLengthPrefix(cs, offset);
                }

                // Rewinds before deserializing, since the decryption step left ms at its end.
                ms.Seek(0, SeekOrigin.Begin);

                var catalogue = new PackageDirectory();
                // The DeserializationContext lets PackageFile.OnDeserialized pick up the file name
                // and crypto service.
                RuntimeTypeModel.Default.Deserialize(ms, catalogue, typeof(PackageDirectory), new SerializationContext { Context = new DeserializationContext { FileName = FileName, CryptoService = _cryptoService } });

                return catalogue;
            }
        }

        /// <summary>
        /// Any value other than Course yields the tickets catalogue.
        /// </summary>
        public PackageDirectory OpenPartition(PackagePartitionType partitionType)
        {
            if (partitionType == PackagePartitionType.Course)
                return _coursesCatalogue.Value;
            else
                return _ticketsCatalogue.Value;
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        public void Dispose()
        {
            _reader.Dispose();
            _file.Dispose();
        }
    }
}
