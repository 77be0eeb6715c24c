/*
 * Builds an encrypted course package file with two partitions, courses then tickets. Each Write
 * method appends data at the current stream position, usually encrypted through the crypto
 * service, and records its offset and length as a PackageFile in the partition's in-memory
 * catalogue tree. FinalizePartition writes that catalogue after the data, encrypted and
 * length-prefixed, then patches its offset into the header: courses at byte 0, tickets at byte 4.
 * Courses must be finalized before tickets can be written or finalized, a finalized partition
 * takes no more writes, and Close finalizes whatever is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using Calvanex.Courses;
using Calvanex.Courses.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;
using Calvanex.Courses.Exam;
using ProtoBuf;

namespace Calvanex.Courses.Package
{
    using ICryptoService = Calvanex.Courses.Security.ICryptoService;

    public class EcpCoursePackageWriter : ICoursePackageWriter, IDisposable
    {
        protected Stream _file;
        protected BinaryWriter _writer;
        private BinaryReader _reader;
        /// <summary>
        /// True when createNew is set or the file did not exist; a new file gets a fresh header,
        /// while an existing one is truncated after its rewritten tickets catalogue.
        /// </summary>
        private bool _new;
        private ICryptoService _cryptoService;
        protected PackageDirectory _coursesCatalogue;
        private PackageDirectory _ticketsCatalogue;
        /// <summary>
        /// An existing file starts with courses already finalized, so only its tickets can be
        /// rewritten.
        /// </summary>
        private bool _coursesFinalized;
        private bool _ticketsFinalized;
        private string _fileName;

        /// <summary>
        /// Builds a new package that reuses an old package's course data. Bytes 0 up to the old
        /// courses catalogue offset are copied verbatim, so every old entry keeps its offset. The
        /// old courses catalogue is then loaded so more course files can be added before it is
        /// finalized again. The writer skips auto-initialization, so no empty header is written and
        /// no tickets catalogue is created here.
        /// </summary>
        public static EcpCoursePackageWriter GetWriterPreparedForCourseUpdate(string newFileName, string oldFileNme, ICryptoService cryptoService)
        {
            var packageWriter = new EcpCoursePackageWriter(newFileName, cryptoService, true, false);
            
            using (var file = new FileStream(oldFileNme, FileMode.Open, FileAccess.Read, FileShare.Read, 32768, FileOptions.RandomAccess))
            using (var reader = new BinaryReader(file))
            {
                //copy course data
                var coursesCatalogueOffset = reader.ReadUInt32();
                // ReadUInt32 moved past the offset; the copy must start at byte 0 to include the
                // header, which FinalizePartition later overwrites.
                file.Seek(0, SeekOrigin.Begin); //return to the beginning of the file
                packageWriter._file.Seek(0, SeekOrigin.Begin);
                packageWriter._writer.Write(reader.ReadBytes((int) coursesCatalogueOffset));
            }
            
            //open previous course's catalogue
            using (var reader = new EcpCoursePackageReader(oldFileNme, cryptoService))
                packageWriter._coursesCatalogue = reader.OpenPartition(PackagePartitionType.Course);
            
            return packageWriter;
        }

        public EcpCoursePackageWriter(string fileName, ICryptoService cryptoService, bool createNew, bool autoInitialize = true)
        {
            _fileName = fileName;
            string directory = Path.GetDirectoryName(_fileName);
            // Creates the target folder if needed; a bare file name has no directory part and
            // skips this.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            _new = createNew || !File.Exists(fileName);
            _cryptoService = cryptoService;

            // A new file is write-only. An existing one is opened read-write because its header
            // must be read to find the tickets catalogue. FileShare.None keeps other openers out
            // while writing.
            _file = new FileStream(fileName, _new ? FileMode.Create : FileMode.Open, _new ? FileAccess.Write : FileAccess.ReadWrite, FileShare.None, 32768, FileOptions.WriteThrough);
            _coursesFinalized = !_new;
            _ticketsFinalized = false;

            //read data
            _writer = new BinaryWriter(_file);
            // With autoInitialize false the caller must set the stream position and catalogues
            // itself, as GetWriterPreparedForCourseUpdate does.
            if (autoInitialize)
            {
                if (_new)
                {
                    // Placeholder header of 10 bytes (uint, ushort, uint); the first two 4-byte
                    // fields receive the catalogue offsets on finalize, and data starts at byte
                    // 10.
                    _writer.Write((uint)0);
                    _writer.Write((ushort)0);
                    _writer.Write((uint)0);
                }
                else
                {
                    _reader = new BinaryReader(_file);
                    _file.Seek(4, SeekOrigin.Begin); //skip courses catalogue offset
                    var ticketsCatalogueOffset = _reader.ReadUInt32();
                    // Positions at the old tickets catalogue so new tickets data overwrites it,
                    // while course data before it stays as is.
                    _file.Seek(ticketsCatalogueOffset, SeekOrigin.Begin);
                }
                // Both catalogues start empty; for an existing file the courses catalogue is never
                // written, since that partition is already finalized.
                _coursesCatalogue = new PackageDirectory("/", null);
                _ticketsCatalogue = new PackageDirectory("/", null);
            }
        }

        protected void EnsureNotFinalized(PackagePartitionType partition)
        {
            if (partition == PackagePartitionType.Course && _coursesFinalized ||
                partition == PackagePartitionType.Tickets && _ticketsFinalized)
            {
                throw new InvalidOperationException("Partition is finalized");
            }
        }

        /// <summary>
        /// Walks targetPath segment by segment from the partition root, creating missing
        /// directories, and returns the last one. An empty path returns the root; 'a/b' on an empty
        /// root creates a, then a/b.
        /// </summary>
        protected virtual PackageDirectory CreateDirectory(PackagePartitionType partition, string targetPath)
        {
            EnsureNotFinalized(partition);

            string[] names = targetPath.Split(new []{'/'}, StringSplitOptions.RemoveEmptyEntries);
            PackageDirectory parentDirectory = partition == PackagePartitionType.Course ? _coursesCatalogue : _ticketsCatalogue;
            foreach (var name in names)
            {
                var directory = parentDirectory.GetDirectory(name);
                if (directory == null)
                {
                    directory = new PackageDirectory(name, parentDirectory);
                    parentDirectory.Add(directory);
                }

                parentDirectory = directory;
            }

            return parentDirectory;
        }

        /// <summary>
        /// Splits off the last segment as the file name: 'img/a/x.png' puts x.png into directory
        /// img/a, created if missing. The file is not yet added to that directory.
        /// </summary>
        protected virtual PackageFile CreateFile(PackagePartitionType partition, string targetPath, int offset, int length)
        {
            //create file object
            string[] names = targetPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var dir = string.Join("/", names.Take(names.Length - 1));
            var directory = CreateDirectory(partition, dir);
            return new PackageFile(names.Last(), offset, length, directory, _cryptoService, _fileName);
        }

        /// <summary>
        /// Adding replaces any entry with the same name, ignoring case, in that directory.
        /// </summary>
        protected virtual PackageFile AddFile(PackagePartitionType partition, string targetPath, int offset, int length)
        {
            var file = CreateFile(partition, targetPath, offset, length);
            file.ParentDirectory.Add(file);
            return file;
        }

        /// <summary>
        /// Protobuf-serializes obj through an encrypting CryptoStream; disposing the CryptoStream
        /// flushes the final block, so ToArray must come after the inner using.
        /// </summary>
        protected virtual byte[] SerializeToBytes<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var cs = new CryptoStream(stream, _cryptoService.CreateCryptoTransform(CryptoDirection.Encrypt), CryptoStreamMode.Write))
                {
                    Serializer.Serialize(cs, obj);
                }
                return stream.ToArray();
            }
        }

        public bool HasFile(PackagePartitionType partition, string targetPath)
        {
            return (partition == PackagePartitionType.Course && _coursesCatalogue.HasFile(targetPath))
                || (partition == PackagePartitionType.Tickets && _ticketsCatalogue.HasFile(targetPath));
        }

        /// <summary>
        /// Offset and length come from the stream position before and after the encrypted write, so
        /// length is the encrypted size. Both are cast to int when recorded.
        /// </summary>
        public void WriteText(PackagePartitionType partition, string text, string targetPath)
        {
            EnsureNotFinalized(partition);

            var offset = _file.Position;
            using (var ts = new TransitionStream(_file))
            using (var cs = new CryptoStream(ts, _cryptoService.CreateCryptoTransform(CryptoDirection.Encrypt), CryptoStreamMode.Write))
            using (var writer = new StreamWriter(cs))
                writer.Write(text);
            var length = _file.Position - offset;

            AddFile(partition, targetPath, (int)offset, (int)length);
        }

        /// <summary>
        /// Only tickets entries get a one-byte true marker just before their data, which
        /// PackageFile.Deleted reads: at position 200 the marker goes to 200 and Offset is 201.
        /// Tickets need the courses partition finalized first.
        /// </summary>
        public void WriteObject<T>(PackagePartitionType partition, string targetPath, T obj)
        {
            EnsureNotFinalized(partition);
            if (partition == PackagePartitionType.Tickets && !_coursesFinalized)
                throw new InvalidOperationException("Course should be finalized before writing tickets");

            //serialize object
            var data = SerializeToBytes(obj);

            if (partition == PackagePartitionType.Tickets)
                _writer.Write(true); //indicator that data continue

            //create file object
            AddFile(partition, targetPath, (int)_file.Position, data.Length);
            
            //write file meta info and data
            _writer.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Copies a disk file into the package, encrypted, via WriteStream.
        /// </summary>
        public void WriteFile(PackagePartitionType partition, string filePath, string targetPath)
        {
            EnsureNotFinalized(partition);

            using (var file = File.Open(filePath, FileMode.Open))
                WriteStream(partition, file, targetPath);
        }

        /// <summary>
        /// Adds every file under directoryPath recursively, mirroring its subfolders: on Windows,
        /// directoryPath C:\data, file C:\data\img\a.png and targetPath 'media/' give target
        /// media/img/a.png. The target directory is created afterwards, so it exists even when the
        /// source folder is empty.
        /// </summary>
        public virtual void WriteDirectory(PackagePartitionType partition, string directoryPath, string targetPath)
        {
            EnsureNotFinalized(partition);

            var items = Directory.GetFiles(directoryPath, "*.*", SearchOption.AllDirectories);
            foreach (var file in items)
            {
                var targetItem = file.Substring(directoryPath.Length).Trim(Path.DirectorySeparatorChar);
                var target = string.Join("/", targetPath.TrimEnd('/'), targetItem.Replace(Path.DirectorySeparatorChar, '/'));
                WriteFile(partition, file, target);
            }
            CreateDirectory(partition, targetPath);
        }

        /// <summary>
        /// Same offset and length scheme as WriteText, for a byte array.
        /// </summary>
        public void WriteBytes(PackagePartitionType partition, byte[] bytes, string targetPath)
        {
            EnsureNotFinalized(partition);

            var offset = _file.Position;

            using (var ts = new TransitionStream(_file))
            using (var cs = new CryptoStream(ts, _cryptoService.CreateCryptoTransform(CryptoDirection.Encrypt), CryptoStreamMode.Write))
                cs.Write(bytes, 0, bytes.Length);

            var length = _file.Position - offset;

            AddFile(partition, targetPath, (int)offset, (int)length);
        }

        public void WriteStream(PackagePartitionType partition, Stream stream, string targetPath)
        {
            EnsureNotFinalized(partition);

            var offset = _file.Position;

            //write file data
            if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);

            using (var ts = new TransitionStream(_file))
            using (var cs = new CryptoStream(ts, _cryptoService.CreateCryptoTransform(CryptoDirection.Encrypt), CryptoStreamMode.Write))
                stream.CopyTo(cs);

            var length = _file.Position - offset;

            //create file object
            AddFile(partition, targetPath, (int)offset, (int)length);
        }

        /// <summary>
        /// Writes bytes already encrypted with this package's crypto service (a file's pure part).
        /// </summary>
        public void WritePureStream(PackagePartitionType partition, Stream stream, string targetPath)
        {
            EnsureNotFinalized(partition);

            var offset = _file.Position;
            if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
            // Copied without re-encryption, so the bytes must already be encrypted with this
            // package's crypto service for Open to decrypt them. No tickets marker byte is
            // written.
            stream.CopyTo(_file);
            var length = _file.Position - offset;

            AddFile(partition, targetPath, (int)offset, (int)length);
        }

        /// <summary>
        /// Adds a second catalogue entry pointing at an existing file's offset and length in the
        /// same partition. No data is written, so both names read the same bytes.
        /// </summary>
        public void WriteSymlink(PackagePartitionType partition, string fileName, string aliasTo)
        {
            EnsureNotFinalized(partition);

            //verify if file exists
            var file = partition == PackagePartitionType.Course
                ? _coursesCatalogue.GetFile(fileName)
                : _ticketsCatalogue.GetFile(fileName);

            if (file == null)
                throw new InvalidOperationException(fileName + " doesn't exist. Can't make symlink");

            AddFile(partition, aliasTo, file.Offset, file.Length);
        }

        /// <summary>
        /// Writes the partition's catalogue at the current position as a 4-byte length plus
        /// encrypted bytes, the layout EcpCoursePackageReader.ReadCatalogue expects, then patches
        /// that position into the header.
        /// </summary>
        public void FinalizePartition(PackagePartitionType partition)
        {
            EnsureNotFinalized(partition);

            if (partition == PackagePartitionType.Tickets && !_coursesFinalized)
                throw new InvalidOperationException("Course should be finalized before finalizing tickets");

            long position;
            switch (partition)
            {
                case PackagePartitionType.Course:
                    //calculate offset
                    position = _file.Position;

                    //write files catalogue
                    var coursesCatalogueBytes = SerializeToBytes(_coursesCatalogue);
                    _writer.Write((uint)coursesCatalogueBytes.Length);
                    _writer.Write(coursesCatalogueBytes, 0, coursesCatalogueBytes.Length);

                    //set offset value to the corresponding field
                    _file.Seek(0, SeekOrigin.Begin);
                    // The courses offset lives at byte 0. Afterwards the stream returns to the
                    // end, so tickets data is appended after this catalogue.
                    _writer.Write((uint)position);

                    _coursesFinalized = true;

                    //return to the end of file
                    _file.Seek(0, SeekOrigin.End);
                    break;
                case PackagePartitionType.Tickets:
                    //calculate offset
                    position = _file.Position;

                    //write files catalogue
                    byte[] ticketsCatalogueBytes = SerializeToBytes(_ticketsCatalogue);
                    // For an existing file, anything past the new catalogue's end is then cut off,
                    // dropping leftovers of a longer old tickets section.
                    _writer.Write((uint)ticketsCatalogueBytes.Length);
                    _writer.Write(ticketsCatalogueBytes, 0, ticketsCatalogueBytes.Length);

                    //cut the file
                    if(!_new)
                        _file.SetLength(_file.Position);

                    //set offset value to the corresponding field
                    _file.Seek(4, SeekOrigin.Begin);
                    // The tickets offset lives at byte 4; the stream is not moved back, since the
                    // partition takes no more writes.
                    _writer.Write((uint)position);

                    _ticketsFinalized = true;
                    break;
            }
        }

        /// <summary>
        /// Finalizes courses before tickets, the order FinalizePartition demands, then closes the
        /// writer, reader and file.
        /// </summary>
        public void Close()
        {
            if (!_coursesFinalized) FinalizePartition(PackagePartitionType.Course);
            if (!_ticketsFinalized) FinalizePartition(PackagePartitionType.Tickets);
            _writer.Close();
            if (_reader != null)
                _reader.Close();
            _file.Close();
        }

        public void Dispose()
        {
            // Close does the work; the Dispose calls after it act on already closed objects.
            Close();
            _writer.Dispose();
            if(_reader != null) _reader.Dispose();
            _file.Dispose();
        }
    }
}
