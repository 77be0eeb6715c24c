/*
 * Packs a prepared course folder into a course package. It reads the course info file from
 * source/course, stamps it with the activation number, writes it and each existing content
 * subfolder into the Course partition, then finalizes that partition. If a tickets folder, a
 * generator file and a topics folder all exist, it generates tickets from the deserialized topics
 * into the Tickets partition. When a group lacks enough questions, the output file is deleted and
 * the error is rethrown, naming the course if the exception names an owner.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Courses.Generation.Packages;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses.Generation.Tickets.Format;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using ProtoBuf;
using Directory = System.IO.Directory;

namespace Calvanex.Courses.Generation.Generators.Course
{
	public class EcpPreparedCourseProcessor
	{
		private readonly ICryptoService _service;

		public EcpPreparedCourseProcessor(ICryptoService service)
		{
			_service = service;
		}

		protected virtual ICoursePackageWriter CreateWriter(string fileName)
		{
			return new EcpCoursePreparedWriter(fileName, _service, true);
		}

		private TopicDto DeserializeTopic(string path)
		{
			using (var fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return Serializer.Deserialize<TopicDto>(fs);
			}
		}

		public void Pack(string source, string output, bool includeScorm, int activationNumber)
		{
			CourseInfo courseInfo;
			// More than one matching .info file makes SingleOrDefault throw.
			using (var fs = File.Open(
				Directory.GetFiles(Path.Combine(source, "course"), "???????_.info", SearchOption.TopDirectoryOnly).SingleOrDefault(),
				FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				courseInfo = Serializer.Deserialize<CourseInfo>(fs);
			}
			// Any activation number already in Params is overwritten with the new value's string
			// form.
			courseInfo.Params["activationNumber"] = activationNumber.ToString();

			try
			{
				using (var courseWriter = CreateWriter(output))
				{

					courseWriter.WriteObject(PackagePartitionType.Course, "/.info", courseInfo);

					var descriptionPath = Path.Combine(source, "course", "description");
					if (Directory.Exists(descriptionPath))
					{
						courseWriter.WriteDirectory(PackagePartitionType.Course, descriptionPath, "/description");
					}
					var topicsPath = Path.Combine(source, "course", "topics");
						if (Directory.Exists(topicsPath))
						{
							courseWriter.WriteDirectory(PackagePartitionType.Course, topicsPath, "/topics");
						}
					var questionsPath = Path.Combine(source, "course", "questions");
					if (Directory.Exists(questionsPath))
					{
						courseWriter.WriteDirectory(PackagePartitionType.Course, questionsPath, "/questions");
					}
					var docsPath = Path.Combine(source, "course", "docs");
					if (Directory.Exists(docsPath))
					{
						courseWriter.WriteDirectory(PackagePartitionType.Course, docsPath, "/docs");
					}
					var pdfPath = Path.Combine(source, "course", "pdf");
					if (Directory.Exists(pdfPath))
					{
						courseWriter.WriteDirectory(PackagePartitionType.Course, pdfPath, "/pdf");
					}
					// Top-level files in scorms are always packed; the course subfolders under
					// scorms/data are added only when includeScorm is set.
					var scormsPath = new DirectoryInfo(Path.Combine(source, "course", "scorms"));
					if (scormsPath.Exists)
					{
						foreach (var file in scormsPath.GetFiles("*.*", SearchOption.TopDirectoryOnly))
						{
							courseWriter.WriteFile(PackagePartitionType.Course, file.FullName, "/scorms/" + file.Name);
						}
						if (includeScorm)
						{
							var scormCoursesPath = new DirectoryInfo(Path.Combine(scormsPath.FullName, "data"));
							// A missing data folder yields an empty array, so the loop simply does
							// nothing.
							foreach (var course in scormCoursesPath.Exists ? scormCoursesPath.GetDirectories("*", SearchOption.TopDirectoryOnly) : new DirectoryInfo[0])
							{
								courseWriter.WriteDirectory(PackagePartitionType.Course, course.FullName, "/scorms/data/" + course.Name);
							}
						}
					}
					var trainingsPath = Path.Combine(source, "course", "trainings");
					if (Directory.Exists(trainingsPath))
					{
						courseWriter.WriteDirectory(PackagePartitionType.Course, trainingsPath, "/trainings");
					}
					var interactiveTrainingsPath = Path.Combine(source, "course", "itrainings");
					if (Directory.Exists(interactiveTrainingsPath))
					{
						courseWriter.WriteDirectory(PackagePartitionType.Course, interactiveTrainingsPath, "/itrainings");
					}
					// The Course partition is finalized before any ticket work, so the early
					// returns below still leave a package with its course content, closed by the
					// using block.
					courseWriter.FinalizePartition(PackagePartitionType.Course);

					

					var ticketsPath = Path.Combine(source, "tickets");
					if (!Directory.Exists(ticketsPath))
					{
						return;
					}

					var generatorFile = Directory.GetFiles(ticketsPath, "???????_.bgen", SearchOption.TopDirectoryOnly).SingleOrDefault();
					// Tickets are built from the topics, so without that folder or a single
					// generator file no Tickets partition is written.
					if (!Directory.Exists(topicsPath) || generatorFile == null)
					{
						return;
					}
					var parser = new GeneratorParser();
					var generatorDocument = parser.Parse(generatorFile);
					// For a questionnaire ErrorCount is set to the ticket size, e.g. TicketSize 20
					// gives ErrorCount 20.
					if (courseInfo.IsQuestionnaire == true)
					{
						generatorDocument.ErrorCount = generatorDocument.TicketSize;
					}
					var generator = new SimpleTicketGenerator(generatorDocument);

					courseWriter.WriteObject(PackagePartitionType.Tickets, "/.info", generator.GetInfo());

					using (var ticketTemplateStream = generator.OpenGeneratorDocument())
					{
						courseWriter.WriteStream(PackagePartitionType.Tickets, ticketTemplateStream, "/.bgen");
					}
					// Every top-level file in topics is read as a TopicDto.
					var topics = Directory.GetFiles(topicsPath, "*.*", SearchOption.TopDirectoryOnly).Select(t => DeserializeTopic(t)).ToList();
					foreach (var ticket in generator.GenerateTickets(topics, courseInfo.IsQuestionnaire == true))
					{
						// Each ticket is stored under its id's string form as the entry name.
						courseWriter.WriteObject(PackagePartitionType.Tickets, ticket.Id.ToString(), ticket);
					}
				}
			}
			catch (Tickets.NotEnoughQuestionsForGroupException ex)
			{
				// The using block has already closed the writer when the catch runs, so the
				// partial package file can be deleted.
				File.Delete(output);
				if (String.IsNullOrEmpty(ex.OwnerName))
				{
					// Without an owner name the original exception is rethrown.
					throw ex;
				}
				string courseName = string.Empty;
				// The name is "Code Name" when a code exists, e.g. code C12 and name Safety give
				// "C12 Safety"; otherwise it is just the name.
				if (string.IsNullOrEmpty(courseInfo.Code))
				{
					courseName = courseInfo.Name;
				}
				else
				{
					courseName = courseInfo.Code + " " + courseInfo.Name;
				}
				throw new NotEnoughQuestionsForCourseInThemeException(courseName, ex.OwnerName);
			}
		}
	}
}
