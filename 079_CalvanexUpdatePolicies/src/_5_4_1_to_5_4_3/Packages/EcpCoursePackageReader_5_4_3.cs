/*
 * Opens a course package file and lazily reads its two catalogues, courses and tickets, into
 * PackageDirectory_5_4_3 trees. The constructor parses the header, choosing between the new and
 * old layouts and noting whether content is encrypted. Each catalogue is read on the first call to
 * its Open method and then cached. ReadCatalogue copies the length-prefixed blob at the stored
 * offset through an optional decryptor into memory. It then deserializes it with protobuf, passing
 * the file name and crypto service on to the files.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using JALNOTIX.Core.Security;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public class EcpCoursePackageReader_5_4_3 : IDisposable
    {
        private readonly Stream _file;
        private readonly BinaryReader _reader;
        private readonly ICryptoService_5_4_3 _cryptoService;

        private bool _isNewFormat;
        private long _coursesCatalogueOffsetLong;
        private long _ticketsCatalogueOffsetLong;
        private readonly string _fileName;
        private readonly bool _isEncrypted;
        private const ushort _dontEncryptFlag = 0x1111;
        private readonly Lazy<PackageDirectory_5_4_3> _coursesCatalogue;
        private readonly Lazy<PackageDirectory_5_4_3> _ticketsCatalogue;

        public EcpCoursePackageReader_5_4_3(string fileName, ICryptoService_5_4_3 cryptoService)
        {
            _fileName = fileName;
            _cryptoService = cryptoService;
            _file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 0x8000, FileOptions.RandomAccess);
            _reader = new BinaryReader(_file);
            try
            {
            // New format: a 32-byte mark equal to NewFormatMark, then two Int64 offsets. Otherwise
            // the stream is rewound and the first eight bytes are two UInt32 offsets. Both layouts
            // then have a UInt16 flag.
            var bytes = _reader.ReadBytes(32);
            _isNewFormat = bytes.SequenceEqual(StreamExtensions_5_4_3.NewFormatMark);
            if (_isNewFormat)
            {
                _coursesCatalogueOffsetLong = _reader.ReadInt64();
                _ticketsCatalogueOffsetLong = _reader.ReadInt64();
            }
            else
            {
                _reader.BaseStream.Seek(0, SeekOrigin.Begin);
                _coursesCatalogueOffsetLong = (int)_reader.ReadUInt32();
                _ticketsCatalogueOffsetLong = (int)_reader.ReadUInt32();
            }
            var encryptionFlag = _reader.ReadUInt16();
            // Only the exact value 0x1111 means unencrypted; every other flag value is treated as
            // encrypted.
            _isEncrypted = !(encryptionFlag == _dontEncryptFlag);
            }
            catch
            {
                // The file stream is closed before rethrowing, because a throwing constructor
                // returns no object to Dispose.
                _file.Dispose();
                throw;
            }
            // Lazy defers each catalogue read until it is first requested, then caches the result.
            _coursesCatalogue = new Lazy<PackageDirectory_5_4_3>(() => ReadCatalogue(_coursesCatalogueOffsetLong));
            _ticketsCatalogue = new Lazy<PackageDirectory_5_4_3>(() => ReadCatalogue(_ticketsCatalogueOffsetLong));
        }

        private Stream WrapStreamWithDecryptorIfNeeded(Stream stream)
        {
            if (!_isEncrypted) return stream;
            // In Write mode the CryptoStream decrypts bytes as they are written into the wrapped
            // stream.
            return new CryptoStream(stream, _cryptoService.CreateCryptoTransform(CryptoDirection.Decrypt), CryptoStreamMode.Write);
        }

        protected virtual PackageDirectory_5_4_3 ReadCatalogue(long offset)
        {
            using (var stream = new MemoryStream())
            {
                using (var tstream = new TransitionStream(stream))
                {
                    using (var decryptor = WrapStreamWithDecryptorIfNeeded(tstream))
                    {
                        _file.CopyToWithLengthPrefix(decryptor, offset);
                    }
                }
                // The stream is rewound only after the using blocks end, so the decryptor has
                // flushed its final padded block into memory.
                stream.Seek(0, SeekOrigin.Begin);
                var directory = new PackageDirectory_5_4_3();
                RuntimeTypeModel.Default.Deserialize(stream, directory, typeof(PackageDirectory_5_4_3), new SerializationContext
                {
                    Context = new DeserializationContext_5_4_3()
                    {
                        FileName = FileName,
                        CryptoService = _isEncrypted ? _cryptoService : null
                    }
                });
                return directory;
            }
        }

        public PackageDirectory_5_4_3 OpenCoursePartition()
        {
            return _coursesCatalogue.Value;
        }

        public PackageDirectory_5_4_3 OpenTicketsPartition()
        {
            return _ticketsCatalogue.Value;
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public void Dispose()
        {
            _reader.Dispose();
            _file.Dispose();
        }
    }
}
