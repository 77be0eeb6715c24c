/*
 * Specializes GenericTicketGenerator for topic DTOs and question GUIDs. CreateOutput wraps each
 * number and question list in a TicketDto with a new random Id, so a rebuilt ticket gets a
 * different Id.
 */
using System;
using System.Collections.Generic;

using Calvanex.Courses.Model.Dto;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Courses.Generation.Tickets
{
	public class SimpleTicketGenerator : GenericTicketGenerator<TopicDto, Guid, TicketDto>
	{
		public SimpleTicketGenerator(Format.GeneratorDocument document) : base(document)
		{
		}

		public SimpleTicketGenerator(int ticketsAmount, int questionsInTicket, int maxErrors, TopicDistributionType distributionType) : base(ticketsAmount, questionsInTicket, maxErrors, distributionType)
		{
		}

		protected override TicketDto CreateOutput(int number, IList<Guid> questions)
		{
			return new TicketDto
			{
				Id = Guid.NewGuid(),
				Number = number,
				Questions = questions
			};
		}
	}
}
