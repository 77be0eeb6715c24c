/*
 * Supplies the journal-specific parts of template management: where a new XSLT template file goes
 * and how its journal record is made.
 */
using System;
using System.IO;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using DomainJournal = Calvanex.Briefing.Domain.Entities.Journal;

namespace Calvanex.Briefing.Journal
{
	public class JournalTemplateManager : TemplateManager<DomainJournal>
	{
		protected override string GenerateTemplatePath()
		{
			return Path.Combine(BriefingPaths.Journals, string.Format("journal-{0}.xslt", Guid.NewGuid()));
		}

		protected override DomainJournal CreateEntity(string name, string fileName)
		{
			// Templates created here are always flagged as user templates.
			return new DomainJournal { IsUserTemplate = true, Name = name, TemplatePath = fileName };
		}
	}
}
