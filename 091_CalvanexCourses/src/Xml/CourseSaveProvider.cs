/*
 * Carries the inputs of one course save (storage info, output path and course info) so they can be
 * written to a temporary file with protobuf-net and read back later. Save builds a ticket
 * generator when a generation file exists and passes everything to ICourseService.CreateCourse.
 */
using System.IO;
using Calvanex.Courses.Tickets;
using JALNOTIX.Core;
using ProtoBuf;

namespace Calvanex.Courses.Xml {
	[ProtoContract]
	public class CourseSaveProvider {
		private CourseSaveProvider() {}

		public CourseSaveProvider(StorageCourseInfo storageCourseInfo, string outputPath, CourseInfo info) {
			StorageCourseInfo = storageCourseInfo;
			OutputPath = outputPath;
			Info = info;
		}

		/// <summary>
		/// Tags 1 to 3 are the wire keys; renumbering them stops files already written by Serialize
		/// from reading back correctly.
		/// </summary>
		[ProtoMember(1)]
		public StorageCourseInfo StorageCourseInfo { get; private set; }
		[ProtoMember(2)]
		public string OutputPath { get; set; }
		[ProtoMember(3)]
		public CourseInfo Info { get; private set; }

		public string Serialize() {
			string tempFileName = PlatformPaths.Default.GetTempFileName();
			using (FileStream fileStream = File.Create(tempFileName)) {
					Serializer.Serialize(fileStream, this);
			}
			return tempFileName;
		}

		public static CourseSaveProvider Deserialize(string path) {
			using (FileStream file = File.OpenRead(path)) {
				return Serializer.Deserialize<CourseSaveProvider>(file);
			}
		}

		public bool Save(GeneratorParser generatorParser, ICourseService service) {
			// Nothing is done and false is returned when the output already exists or the source
			// XML is gone. Without a ticket generation file, the generator stays null.
			if (File.Exists(OutputPath) || !File.Exists(StorageCourseInfo.XmlPath))
				return false;
			ITicketGenerator generator = null;
			if (File.Exists(StorageCourseInfo.TicketGenerationInfoPath)) {
				GeneratorDocument doc = generatorParser.Parse(StorageCourseInfo.TicketGenerationInfoPath);
				generator = new DefaultTicketGenerator(doc);
			}
			return Save(generator, service);
		}

		public bool Save(ITicketGenerator generator, ICourseService service) {
			// The guard is repeated so that callers of this overload get it too.
			if (File.Exists(OutputPath) || !File.Exists(StorageCourseInfo.XmlPath))
				return false;
			service.CreateCourse(StorageCourseInfo, Info, generator, OutputPath);
			return true;
		}
	}
}
