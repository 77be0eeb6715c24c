/*
 * Carries what is needed to produce one course output: storage info, output path, encryption flag
 * and course info. It round-trips through a protobuf temp file, so a save can be prepared in one
 * place and run in another. Save returns false when the output already exists or the source is
 * missing. A training course is produced by rewriting its single .etp file; any other course is
 * handed to ICourseService.CreateCourse together with an optional ticket generator.
 */
using System;
using System.IO;
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses.Generation.Tickets.Format;
using ProtoBuf;

namespace Calvanex.Courses.Generation.Generators.Course
{
	[ProtoContract]
	public class CourseSaveProvider
	{
		/// <summary>
		/// The parameterless constructor is there for protobuf deserialization.
		/// </summary>
		private CourseSaveProvider()
		{}

		public CourseSaveProvider(StorageCourseInfo storageCourseInfo, string outputPath, bool encrypted, CourseInfo info)
		{
			StorageCourseInfo = storageCourseInfo;
			OutputPath = outputPath;
			Info = info;
			Encrypted = encrypted;
		}

		[ProtoMember(1)]
		public StorageCourseInfo StorageCourseInfo { get; private set; }
		
		[ProtoMember(2)]
		public string OutputPath { get; set; }

		[ProtoMember(3)]
		public CourseInfo Info { get; private set; }

		[ProtoMember(4)]
		public bool Encrypted { get; private set; }

		/// <summary>
		/// Returns the temp file path, which is what Deserialize expects as input.
		/// </summary>
		public string Serialize()
		{
			var path = TempFileHelper.GetTempFileName();
			using (var stream = File.Create(path))
			{
				Serializer.Serialize(stream, this);
			}
			return path;
		}
		public static CourseSaveProvider Deserialize(string path)
		{
			using (var stream = File.OpenRead(path))
			{
				return Serializer.Deserialize<CourseSaveProvider>(stream);
			}
		}

		public bool Save(GeneratorParser generatorParser, ICourseService courseService, bool toFolder)
		{
			if (File.Exists(OutputPath))
			{
				return false;
			}
			if (!StorageCourseInfo.IsTraining && !File.Exists(StorageCourseInfo.XmlPath))
			{
				return false;
			}
			ITicketGenerator generator = null;
			// Without a ticket-generation file the generator stays null and is passed on as null.
			if (File.Exists(StorageCourseInfo.TicketGenerationInfoPath))
			{
				generator = new DefaultTicketGenerator(generatorParser.Parse(StorageCourseInfo.TicketGenerationInfoPath));
			}
			return Save(generator, courseService, toFolder);
		}

		public bool Save(ITicketGenerator generator, ICourseService courseService, bool toFolder)
		{
			if (File.Exists(OutputPath))
			{
				return false;
			}
			if (StorageCourseInfo.IsTraining)
			{
				// In folder mode an existing output directory also blocks the save; File.Exists
				// alone would not see it.
				if (!StorageCourseInfo.IsTraining || (toFolder ? Directory.Exists(OutputPath) : File.Exists(OutputPath)))
				{
					return false;
				}
				var files = Directory.GetFiles(StorageCourseInfo.DirectoryPath, "*.etp");
				// Exactly one .etp file must be in the course directory; zero or several throw.
				if (files.Length != 1)
				{
					throw new InvalidDataException("files");
				}
				var trainingFileName = files[0];
				var savePath = OutputPath;
				if (toFolder)
				{
					Directory.CreateDirectory(OutputPath);
					// In folder mode the file goes inside the output folder, e.g. OutputPath
					// out/ABC with code ABC saves to out/ABC/ABC.etp.
					savePath = Path.Combine(OutputPath, StorageCourseInfo.Code + ".etp");
				}
				var facade = new EtpWritableTrainingFacade(trainingFileName);
				facade.SetIdAndVerison(Info.Id, Info.Version);
				facade.SetParentAreas(Info.ParentAreas);
				return facade.Overwrite(savePath);
			}
			if (!File.Exists(StorageCourseInfo.XmlPath))
			{
				return false;
			}

			courseService.CreateCourse(StorageCourseInfo, Info, generator, Encrypted, OutputPath);

			return true;
		}
	}
}
