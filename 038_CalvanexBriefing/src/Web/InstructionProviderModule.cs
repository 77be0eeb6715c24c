using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Web;
using Calvanex.Briefing.Instructions;
using Calvanex.Courses.Package;
using JALNOTIX.Core;

namespace Calvanex.Briefing.Web
{
	public class InstructionProviderModule : SystemHttpModule<InstructionContentHandler>
	{
		public InstructionProviderModule()
			: base("instructions")
		{
		}
	}

	public class InstructionContentHandler : SystemFileHandlerBase
	{
		private static EipInstructionLoader _loader;

		static InstructionContentHandler()
		{
			_loader = PContext.ExecutingModule.Kernel.Resolver.Resolve<EipInstructionLoader>();
		}

		public InstructionContentHandler()
			: base(@"^/?!/instructions/(?<path>.+)")
		{
		}

		private string GetInstructionName(string path)
		{
			return path.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries).First();
		}

		private string GetImageFileName(string path)
		{
			return path.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries).Last();
		}

		protected virtual IInstructionFacade LoadInstruction(string path)
		{
			var instructionName = GetInstructionName(path);

			return _loader.Load(instructionName);
		}

		/// <summary>
		/// Обработка url вида !/instructions{...}
		/// где {...} - либо путь к картинке относительно /images/i (интсрукция с images)
		/// либо '$NN', где NN - номер пункта (интсрукция в формате Tour)
		/// </summary>
		/// <param name="context"></param>
		/// <param name="path">путь к файлу относительно /images/i/{имя инструкции}. Сейчас используется как маркер наличия
		/// интересующего нас параметра itemNumber</param>
		/// <returns></returns>
		protected override bool InterruptRequest(HttpContext context, string path)
		{
			string[] pathparts = path.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries);

			if (pathparts.Length > 1)
			{
				if (!pathparts[1].StartsWith("$") || pathparts.Length != 2)
				{
					return false;
				}
			}

			// получим откуда был запрос.
			Uri referrerUri = context.Request.UrlReferrer;
			if (referrerUri == null)
				return false;

			// расщепляем адрес запроса
			Uri u = context.Request.Url;

			// сразу выцепим из исходного запроса параметры $LogId и $SessionId. Они могут и не быть
			NameValueCollection data = HttpUtility.ParseQueryString(referrerUri.Query);

			var loginId = data["LoginId"];
			var sessionId = data["SessionId"];

			// нужно построить строку параметров для нового запроса.
			// ShowInstruction/ByName
			// например:
			// ?instructionName=ИОТ-16-713-2010@main&LoginId=35074332-b516-45f1-a391-b149cdd7634b
			// либо ShowInstruction/ByName ?instructionName=ИОТ-16-713-2010@main&LoginId=123924ff-4256-4321-a571-324f34eaa4ef&itemNumber=07

			var parameters = new System.Text.StringBuilder();
			parameters.AppendFormat("return={0}&instructionName={1}",
				HttpUtility.UrlEncode(referrerUri.ToString()), HttpUtility.UrlEncodeUnicode(pathparts.First()));

			// КЛЮЧ!!! LoginId - для lms, SessionId - для pdm (мобильного терминала)
			if (!string.IsNullOrEmpty(loginId))
			{
				parameters.AppendFormat("&LoginId={0}", loginId);
			}
			else if (!string.IsNullOrEmpty(sessionId))
			{
				parameters.AppendFormat("&SessionId={0}", sessionId);
			}
			else
			{
				// нет ни того, ни другого. Пошел лесом.
				return false;
			}

			if (pathparts.Length == 2)
			{
				// присовокупляем номер пункта
				parameters.AppendFormat("&itemNumber={0}", HttpUtility.UrlEncodeUnicode(pathparts.Last().TrimStart('$')));
			}

			// в любом случае нужно сделать редирект. На ShowInstruction/ByName
			UriBuilder urlb = new UriBuilder(u.Scheme, u.Host, u.Port, "ShowInstruction/ByName");

			urlb.Query = parameters.ToString();

			context.Response.Redirect(urlb.ToString(), true);

			return true;
		}

		protected override DateTime GetLastModified(string path)
		{
			var file = new FileInfo(System.IO.Path.Combine(BriefingPaths.Instructions, GetInstructionName(path) + ".eip"));
			if (!file.Exists)
				return DateTime.MinValue;

			return file.LastWriteTime;
		}

		protected override Stream GetStream(string path)
		{
			var instruction = LoadInstruction(path);
			if (instruction == null)
				return null;

			var materialFile = $"/images/i/{GetImageFileName(path)}";
			PackageFile file = instruction.MaterialDirectory.GetFile(materialFile);
			if (file == null)
				return null;

			return file.Open();
		}
	}
}
