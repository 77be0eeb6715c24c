/*
 * Pushes a given set of preparation additional events to the database of each known node except
 * one named node. Node names come from the nodes repository. Each node is handled in parallel with
 * its own PostgreSQL connection, named "Calvanex." followed by the node name, and its own
 * transaction. The events are updated through a disconnected repository and then committed.
 */
namespace Calvanex.Domain.LearningCenter.Jobs
{
    using System.Linq;
    using System.Threading.Tasks;

    using JALNOTIX.Core.Jobs;

    using ServiceStack.OrmLite;

    using Calvanex.Domain.Catalogue.OrmLite;
    using Calvanex.Domain.Common.Nodes;
    using Calvanex.Domain.LearningCenter.Repositories.Implementations;

    public class SyncAdditionalEventJsonSettingsByNameCalvanexJob : ICalvanexJob<CalvanexJobVoid>
    {
        private readonly string _exceptNode;

        private readonly PreparationAdditionalEvent[] _additionalEvents;

        private readonly INodesRepository _nodesRepository;

        public SyncAdditionalEventJsonSettingsByNameCalvanexJob(
            string exceptNode,

            PreparationAdditionalEvent[] additionalEvents,

            INodesRepository nodesRepository)
        {
            _exceptNode = exceptNode;

            _additionalEvents = additionalEvents;

            _nodesRepository = nodesRepository;
        }

        public CalvanexJobVoid Execute()
        {
            // An empty event array returns at once, without reading the nodes.
            if (!_additionalEvents.Any())
            {
                return new CalvanexJobVoid();
            }

            // Node names are read into an array before the loop starts; the node whose name equals
            // _exceptNode is left out.
            Parallel.ForEach(
                _nodesRepository.GetAll().Where(e => e.Name != _exceptNode).Select(e => e.Name).ToArray(),
                new System.Action<string>(
                    n =>
                    {
                        using (var connection = new PostgreSqlDbConntectionFactory($"Calvanex.{n}").OpenDbConnection())
                        using (var tran = connection.OpenTransaction())
                        {
                            var repository = new DisconnectedPreparetionAdditionalEventRepositry(
                                new JALNOTIX.Core.Data.NativeDbConnectionBasedOnDbConnection(connection));

                            repository.Update(_additionalEvents);

                            // Commit runs only after Update returns. If Update throws, that node's
                            // transaction is disposed without a commit, nodes that already
                            // committed keep their changes, and Parallel.ForEach rethrows the
                            // error as an AggregateException.
                            tran.Commit();
                        }
                    }));

            return new CalvanexJobVoid();
        }
    }
}
