/*
 * Pulls an update over HTTP. Update posts a binary-serialized new instance of T to Source and
 * reads back an UpdateActionsPacket listing files. Each file is downloaded to a side file named
 * DownloadTo plus ".download", then moved over its target. The steps run in a fixed order with
 * overridable hooks between them: BeforeUpdate, download, BeforeApply, apply, AfterUpdate. Proxy
 * and Credentials, when set, are copied onto every request built by CreateRequest.
 */
using System;
using System.Net;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace JALNOTIX.Core.Update
{
	public class HttpAutoUpdater<T> : IAutoUpdater
	{
		public HttpAutoUpdater()
		{
			
		}

		
		protected virtual void BeforeUpdate(UpdateActionsPacket packet) { }
		public virtual void BeforeApply(UpdateActionsPacket packet) { }
		protected virtual void AfterUpdate(UpdateActionsPacket packet) { }

		public int BlockSize { get; set; }

		public WebProxy Proxy
		{
			get;
			set;
		}
		public NetworkCredential Credentials
		{
			get;
			set;
		}
		protected virtual WebRequest CreateRequest(string url, string method)
		{
			var request = WebRequest.Create(url);
			request.Method = method;
			if (Proxy != null) request.Proxy = Proxy;
			if (Credentials != null) request.Credentials = Credentials;
			return request;
		}

		protected virtual void DownloadFile(HttpFileDescription fd)
		{
			var response = CreateRequest(fd.Url, "GET").GetResponse();
			// BlockSize 0 means reading in chunks of the response's ContentLength; an unknown
			// length (-1) or an empty body falls back to 4096, e.g. BlockSize 0 with ContentLength
			// -1 gives 4096.
			int blocksize = this.BlockSize == 0 ? (int) response.ContentLength : this.BlockSize;
			if (blocksize <= 0) blocksize = 4096;
			
			using(var responseStream = response.GetResponseStream())
			{
				var reader = new BinaryReader(responseStream);
				
				using(var targetStream = new FileStream(fd.DownloadTo + ".download", FileMode.Create, FileAccess.ReadWrite, FileShare.None))
				{
					var writer = new BinaryWriter(targetStream);
					while(true)
					{
						// ReadBytes returns an empty array only at end of stream, which ends the
						// copy.
						var bytes = reader.ReadBytes(blocksize);
						if(bytes.Length == 0) break;
						writer.Write(bytes);
					}
					writer.Close();
					reader.Close();
				}
			}
		}

		void DownloadFiles(UpdateActionsPacket packet)
		{
			foreach (var fd in packet.Files) DownloadFile(fd);
		}

		protected virtual void ApplyUpdate(UpdateActionsPacket packet)
		{
			foreach (var fd in packet.Files)
			{
				var down = fd.DownloadTo + ".download";
				// The old target is removed before the side file is checked, and files earlier in
				// the array are already replaced when a later one throws.
				if(File.Exists(fd.DownloadTo)) File.Delete(fd.DownloadTo);
				if(!File.Exists(down)) throw new FileNotFoundException("Updated .download file was not found", down);
				File.Move(down, fd.DownloadTo);
			}
		}

		public void Update()
		{
			var formatter = new BinaryFormatter();
			var request = CreateRequest(this.Source, "POST");
			using (var requestStream = request.GetRequestStream())
				formatter.Serialize(requestStream, Activator.CreateInstance<T>());
			UpdateActionsPacket packet;
			using (var response = request.GetResponse())
			using (var responseStream = response.GetResponseStream())
				packet = formatter.Deserialize(responseStream) as UpdateActionsPacket;
			if(packet != null)
			{
				BeforeUpdate(packet);
				DownloadFiles(packet);
				BeforeApply(packet);
				ApplyUpdate(packet);
				AfterUpdate(packet);
			}
		}

		public string Source
		{
			get;
			set;
		}
	}
	[Serializable]
	public struct HttpFileDescription
	{
		public string Url
		{
			get;
			set;
		}
		public string DownloadTo
		{
			get;
			set;
		}
	}
	[Serializable]
	public class UpdateActionsPacket
	{
		public HttpFileDescription[] Files
		{
			get;
			set;
		}
	}
}
