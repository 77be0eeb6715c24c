/*
 * Supplies the schedule-specific parts of template management: a new template path in the
 * schedules folder and the record made for it.
 */
using System;
using System.IO;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using DomainSchedule = Calvanex.Briefing.Domain.Entities.Schedule;

namespace Calvanex.Briefing.Schedule
{
	public class ScheduleTemplateManager : TemplateManager<DomainSchedule>
	{
		protected override string GenerateTemplatePath()
		{
			// A fresh GUID in the name gives each new template its own file.
			return Path.Combine(BriefingPaths.Schedules, string.Format("schedule-{0}.xslt", Guid.NewGuid()));
		}

		protected override DomainSchedule CreateEntity(string name, string filename)
		{
			return new DomainSchedule { IsUserTemplate = true, Name = name, TemplatePath = filename };
		}
	}
}
