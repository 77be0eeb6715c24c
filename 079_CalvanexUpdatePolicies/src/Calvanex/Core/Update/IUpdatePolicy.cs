/*
 * Declares the steps of one update policy: catalogue and exam schema updates, node-level data
 * changes before and during the update, and changes to a module's settings, service stores and
 * notification templates.
 */
using JALNOTIX.Core;

namespace Calvanex.Core.Update
{
    public partial interface IUpdatePolicy
    {
        void CatalogueSchemeUpdate(JALNOTIX.Core.NodeData nodeData);

        void ExamSchemeUpdate(IModule module);

        void ModifyData(JALNOTIX.Core.NodeData nodeData, IModule module);

        void ModifyPreviously(JALNOTIX.Core.NodeData nodeData, IModule module);

        void ModifyConfigApplicationSettings(IModule module);

        void ModifyServicesStores(IModule module);

        void ModifyNotificationTemplates(IModule module);
    }
}
