/*
 * Maps event-store events to supervisor actions. RestartRequest is the only type acted on, and
 * every other type is ignored. A restart deserializes the JSON payload, stops the named service
 * and then starts it, checking cancellation before each step.
 */
using Newtonsoft.Json;
using Calvanex.Supervisor.Domain;
using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Entities.Events;
using Calvanex.Supervisor.Domain.Repositories;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Messaging
{
    public class EventStoreReducer : IEventStoreReducer
    {
        private readonly ISupervisor _supervisor;
        private readonly IReadOnlyEntityRepository<CalvanexProcess> _calvanexProcessRepository;

        public EventStoreReducer(ISupervisor supervisor, IReadOnlyEntityRepository<CalvanexProcess> calvanexProcessRepository)
        {
            _supervisor = supervisor;
            _calvanexProcessRepository = calvanexProcessRepository;
        }

        public async Task ReduceAsync(EventType type, string payload, CancellationToken cancellationToken)
        {
            if( type == EventType.RestartRequest)
            {
                // A payload of "null" deserializes to null, and the guard below ignores it.
                await RestartRequestAsync(JsonConvert.DeserializeObject<RestartRequest>(payload), cancellationToken);
            }
        }

        private async Task RestartRequestAsync(RestartRequest restartRequestEvent, CancellationToken cancellationToken)
        {
            // A request with no service name is dropped without error.
            if (restartRequestEvent is null || string.IsNullOrEmpty(restartRequestEvent.ServiceName))
            {
                return;
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            
            await _supervisor.StopAsync(restartRequestEvent.ServiceName);
            
            // If cancellation arrives between the two steps, the service is left stopped.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            
            // The repository is passed through to StartAsync along with the service name.
            await _supervisor.StartAsync(restartRequestEvent.ServiceName, _calvanexProcessRepository);
        }
    }
}
