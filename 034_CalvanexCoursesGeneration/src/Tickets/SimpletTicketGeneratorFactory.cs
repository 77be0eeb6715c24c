/*
 * Creates ticket generators by passing the options' ticket count, questions per ticket and allowed
 * mistakes, plus the distribution type, to SimpleTicketGenerator. It also defines the exception
 * for a missing topic, which uses a localized message.
 */
using System;
using Calvanex.Courses.Model.Dto;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Courses.Generation.Tickets
{
	public class SimpletTicketGeneratorFactory : ITicketGeneratorFactory<TopicDto, Guid, TicketDto>
	{
		public ITicketGenerator<TopicDto, Guid, TicketDto> Create(ITicketOptions options, TopicDistributionType distributionType)
		{
			return new SimpleTicketGenerator(options.TicketsAmount, options.QuestionsInTicket, options.AllowedMistakesCount, distributionType);
		}
	}

	public class TopicDoesNotExistException : Exception
	{
		public TopicDoesNotExistException()
			: base(Messages.TopicDoesNotExist)
		{
		}
	}
}
