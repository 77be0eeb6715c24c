/*
 * Builds .eip instruction packages from an incoming stream. When no name is given, Create copies a
 * finished .eip as-is and reads its MaterialInfo back through EipInstructionLoader. When a name is
 * given, it builds a new package from a DOCX or PDF: it writes /.info and /.source, then either
 * converts the DOCX into document items with number aliases or writes an empty heading list for a
 * PDF. CreateForWriteQuestion performs the same write but returns the open writer to its caller.
 */
using System.IO;

using Calvanex.Briefing.Package;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using System;

namespace Calvanex.Briefing.Instructions
{
	public class EipInstructionService : IMaterialService
	{
		private ICryptoService _service;

		public EipInstructionService(ICryptoService service)
		{
			this._service = service;
		}

		/// <summary>
		/// This is virtual so a subclass can supply another writer; the two true flags are passed
		/// to EcpCoursePackageWriter unchanged.
		/// </summary>
		protected virtual ICoursePackageWriter CreateWriter(string fileName)
		{
			return new EcpCoursePackageWriter(fileName, _service, true, true);
		}

		public MaterialInfo Create(Stream source, string destination, string name = null, bool isDocx = true)
		{
			// A null or blank name means the source is already a complete .eip package.
			if (string.IsNullOrWhiteSpace(name))
				return ServiceImplement(source, destination);

			return ServiceImplement(source, destination, name, isDocx);
		}

		public ICoursePackageWriter CreateForWriteQuestion(MaterialInfo info, Stream source, string destination)
		{
			// The packaging path is chosen from the stored extension, not from a flag.
			var docx = info.FileExtension == FileExtension.Docx;
			ICoursePackageWriter writer = this.CreateWriter(destination);
			WriteData(source, writer, info, docx);

			// The writer stays open; the caller receives it and is responsible for disposing it.
			return writer;
		}

		/// <summary>
		/// This DOCX packager does two extra things. Next to each document item it writes a symlink
		/// at /items-by-number/&lt;number&gt;, which is what EipInstructionFacade.FindItemByNumber
		/// opens. It also rewrites image links to point into this instruction's images folder.
		/// </summary>
		private class AliasItemDocumentPackager : DocumentPackager
		{
			public AliasItemDocumentPackager(ICoursePackageWriter writer, string name)
				: base(writer)
			{
				this._name = name;
			}

			string _name;

			protected virtual string GetNumberFromItemName(string name)
			{
				return name;
			}

			protected override void WriteDocumentItem(string directory, string path, DocumentItemStub stub)
			{
				base.WriteDocumentItem(directory, path, stub);
				// GetNumberFromItemName returns the name unchanged here, so the alias key is the
				// item's name.
				var aliasPath = directory + "/items-by-number/" + GetNumberFromItemName(stub.Name);
				// If two items share a number, the first one keeps the alias and later items get
				// none.
				if (!Writer.HasFile(PackagePartitionType.Course, aliasPath))
					Writer.WriteSymlink(PackagePartitionType.Course, path, aliasPath);
			}

			protected virtual string ImgSrcTransformer(string href)
			{
				// For example, href "media/pic1.png" with instruction id X becomes
				// /!/instructions/X/images/pic1.png; only the file name part of href is kept.
				return String.Format("/!/instructions/{0}/images/{1}", _name, Path.GetFileName(href));
			}

			protected override Calvanex.Docx.DocxDocument ConvertDocument(Stream source)
			{
				var doc = base.ConvertDocument(source);
				doc.Transformer.TransformImgSrc(ImgSrcTransformer);
				return doc;
			}
		}

		/// <summary>
		/// Упаковывает документ в формате PDF в пакетEip
		/// </summary>
		private class PDFDocumentPackager
		{
			public PDFDocumentPackager(ICoursePackageWriter writer)
			{
				_writer = writer;
			}

			private ICoursePackageWriter _writer;

			/// <summary>
			/// записывает документ в пакет
			/// </summary>
			public void WriteDocument()
			{
				// A GUID file name keeps concurrent builds from colliding in the shared temp
				// folder.
				string tempHtmlFilePath = Path.Combine(Path.GetTempPath(), string.Format("{0}.html", Guid.NewGuid()));
				using (StreamWriter sw = File.CreateText(tempHtmlFilePath))
				{
					// A PDF is not parsed into headings, so the heading list is written as an
					// empty <ul>.
					sw.Write("<ul></ul>");
				}
				_writer.WriteFile(Courses.Package.PackagePartitionType.Course, tempHtmlFilePath, "/.wholeHeading");
			}
		} // class PDFDocumentPackager

		#region Implementations of ....
		
		private void WriteData(Stream source, ICoursePackageWriter writer, MaterialInfo info, Boolean isDocx)
		{
			if (isDocx)
			{
				// The instruction id is also used as the images folder name in the rewritten image
				// links.
				var packager = new AliasItemDocumentPackager(writer, info.Id.ToString());
				writer.WriteObject(Courses.Package.PackagePartitionType.Course, "/.info", info);
				writer.WriteStream(Courses.Package.PackagePartitionType.Course, source, "/.source");
				packager.WriteDocument(source, "/");
			}
			else
			{
				// Any non-DOCX source is recorded as PDF, overwriting whatever extension the
				// caller had set.
				info.FileExtension = FileExtension.Pdf;
				var packager = new PDFDocumentPackager(writer);
				writer.WriteObject(Courses.Package.PackagePartitionType.Course, "/.info", info);
				writer.WriteStream(Courses.Package.PackagePartitionType.Course, source, "/.source");
				packager.WriteDocument();
			}
		} // WriteData()

		/// <summary>
		/// создание инструкции (при создании из .EIP пакета)
		/// </summary>
		/// <param name="source">Поток для создания инструкции</param>
		/// <param name="destination">Путь сохранения инструкции</param>
		/// <returns>Инфо об инструкции</returns>
		private MaterialInfo ServiceImplement(Stream source, string destination)
		{
			using (var output = File.Create(destination))
			{
				// The stream is rewound first so that a stream already read is still copied in
				// full.
				source.Seek(0, SeekOrigin.Begin);
				source.CopyTo(output);
			}

			using (var doc = new EipInstructionLoader().Load(destination))
			{
				// A null result from the loader is turned into an exception instead of being
				// returned.
				if (doc == null)
					throw new NullReferenceException();
				return doc.MaterialInfo;
			}
		}

		/// <summary>
		/// создание инструкции (при создании из .DOCX или .PDF документа)
		/// </summary>
		/// <param name="source">Поток для создания инструкции</param>
		/// <param name="destination">Путь сохранения инструкции</param>
		/// <param name="name">иМя</param>
		/// <param name="isDocx">Флаг типа источника</param>
		/// <returns>Инфо об инструкции</returns>
		private MaterialInfo ServiceImplement(Stream source, string destination, string name, Boolean isDocx)
		{
			// A name such as "12|Fire safety" splits into the number "12" and the title "Fire
			// safety". Without a '|', the whole name becomes the title and no number is stored.
			var aliasName = name.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			var info = new MaterialInfo(Guid.NewGuid(), DateTime.Now, Hasher.ComputeHash(source), aliasName.Length > 1 ? aliasName[1] : name);

			if (aliasName.Length > 1)
				info.Params["number"] = aliasName[0];
			try
			{
				using (var writer = CreateWriter(destination))
				{
					WriteData(source, writer, info, isDocx);
				}
			}
			catch
			{
				// On any failure, the partly written file at destination is deleted before the
				// exception is rethrown, so no half-built package is left behind.
				if (File.Exists(destination))
					File.Delete(destination);
				throw;
			}
			return info;
		} 
		#endregion
	}
}
