/*
 * Builds one SHA-256 digest from a sequence of parts. Each file or stream added is hashed on its
 * own, while raw checksums and hex strings are stored as given. ComputeHash hashes all parts
 * joined in the order they were added. The static helpers hash one stream, or a
 * BinaryFormatter-serialized object, and return the digest as Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;


namespace Calvanex.Courses.Generation
{
	public class ChecksumComputer
	{
		private LinkedList<byte[]> _hashes;


		public int PartsCount
		{
			get { return _hashes.Count; }
		}


		public ChecksumComputer()
		{
			_hashes = new LinkedList<byte[]>();
		}


		public void AddChecksum(byte[] checksum)
		{
			_hashes.AddLast(checksum);
		}


		/// <summary>
		/// Reads two characters per byte and rejects odd lengths; an empty string adds nothing.
		/// Example: "0aFF" gives the bytes 0x0A and 0xFF. Letters outside the hex range reach
		/// Convert.ToByte, which throws FormatException.
		/// </summary>
		public void AddHexString(string hex)
		{
			byte[] hash  = new byte[hex.Length / 2];
			if(hash.Length * 2 != hex.Length)
				throw new ArgumentException("Not a hex string");
			for(int i = 0; i < hash.Length; i++)
			{
				if(!char.IsLetterOrDigit(hex[i * 2]) || !char.IsLetterOrDigit(hex[i * 2 + 1]))
					throw new ArgumentException("Not a hex string");
				string number = new string(new char[] { hex[i * 2], hex[i * 2 + 1] });
				hash[i] = Convert.ToByte(number, 16);
			}
			if(hash.Length > 0)
				_hashes.AddLast(hash);
		}
		

		public void AddFile(string fileName)
		{
			using(var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				AddStream(stream);
			}
		}

		public void AddStream(Stream stream)
		{
			using(var currentSha = SHA256.Create())
			{
				var newHash = currentSha.ComputeHash(stream);
				_hashes.AddLast(newHash);
			}
		}


		/// <summary>
		/// With no parts this hashes empty input, and parts added afterwards change the result, so
		/// call it after the last add.
		/// </summary>
		public byte[] ComputeHash()
		{
			using(var totalSha = SHA256.Create())
			{
				return totalSha.ComputeHash(_hashes.SelectMany(b => b).ToArray());
			}
		}


		public static string ComputeObjectHash(object obj)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using(var outputStream = new MemoryStream())
			{
				formatter.Serialize(outputStream, obj);
				return ComputeBase64EncodedHash(outputStream);
			}
		}


		/// <summary>
		/// Hashes the whole stream from the start, whatever its current position, then rewinds it
		/// so the caller can read it again; the stream must be seekable.
		/// </summary>
		public static string ComputeBase64EncodedHash(Stream stream)
		{
			var comp = new ChecksumComputer();
			stream.Seek(0, SeekOrigin.Begin);
			comp.AddStream(stream);
			var checksum = comp.ComputeHash();
			stream.Seek(0, SeekOrigin.Begin);
			return Convert.ToBase64String(checksum);
		}
	}
}
