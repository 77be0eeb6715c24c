/*
 * Finds a removable drive by its volume label and remembers its letter and volume serial number,
 * so that Touch can later tell whether the same volume is still mounted there. The constructor
 * scans every logical drive through GetVolInfo, and Touch repeats that query only for the
 * remembered letter.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace JALNOTIX.Core.Information
{
	[Serializable]
	public class UsbFlash
	{
		const int MAX_SIZE = 256;

		[DllImport("kernel32.dll")]
		public static extern int GetDriveType(string lpRootPathName);

		[DllImport("kernel32.dll")]
		static extern int GetVolumeInformation(
			string strPathName,
			StringBuilder strVolumeNameBuffer,
			int lngVolumeNameSize,
			out int lngVolumeSerialNumber,
			out int lngMaximumComponentLength,
			out int lngFileSystemFlags,
			StringBuilder strFileSystemNameBuffer,
			int lngFileSystemNameSize);

		public int SerialNumber{get;private set;}

		/// <summary>
		/// Returns false with serial -1 and a null name for any drive whose Win32 type code is not
		/// 2 (removable); otherwise it fills both from GetVolumeInformation using 256-character
		/// buffers.
		/// </summary>
		static bool GetVolInfo(string letter, out int serial, out string name)
		{
			if(GetDriveType(letter)!=2)
			{
				serial = -1;
				name = null;
				return false;
			}
	
			var volName = new StringBuilder(MAX_SIZE);
			int maxNameSize, fsFlags;
			var fsName = new StringBuilder(MAX_SIZE);

			GetVolumeInformation(
				letter,
				volName, MAX_SIZE,
				out serial, out maxNameSize, out fsFlags,
				fsName, MAX_SIZE);
	
			name=volName.ToString();
			return true;
		}

		string _volName;
		string _volLetter;
		public UsbFlash(string volName)
		{
			_volName=volName;
			var letters = System.Environment.GetLogicalDrives();
			foreach(var letter in letters)
			{
				int serial;
				string name;
				if(GetVolInfo(letter, out serial, out name))
				{
					// The first drive whose label matches wins; if none match, SerialNumber stays
					// 0 and the letter stays null.
					if(name==volName)
					{
						this.SerialNumber = serial;
						_volLetter = letter;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Проверить, существует ли еще устройство.
		/// </summary>
		/// <returns>true, если еще существует исходное устройство, и его имя и серийный номер не менялись, иначе false.</returns>
		public bool Touch()
		{
			int serial;
			string name;
			if(!GetVolInfo(_volLetter, out serial, out name))
				return false;

			// A changed label, or a volume with another serial mounted under the same letter, both
			// count as gone.
			return name == _volName && serial == SerialNumber;
		}
	}
}
