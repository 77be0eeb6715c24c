/*
 * Contract for mapping system users to group ids and group relations, and for checking three
 * per-user restrictions: group creation, root-group deletion and appointment creation.
 */
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Web.DataServices
{
    public interface IGroupTreeService
    {
        ICollection<int> GetGroupIds( string systemUser );
        int GetFirstGroup();
        ICollection<int> GetAssignedToSystemUserGroupsByName(string systemUser);
        void CreateGroupRelationForSystemUser(string systemUser, Group group);
        /// <summary>
        /// params lets callers remove one or several group ids in a single call.
        /// </summary>
        void RemoveGroupRelationForSystemUser(string systemUser, params int[] groupId);
        bool IsGroupCreationRestrictedForUser(string systemUser);
        bool IsRootGroupDeletionRestrictedForUser(string systemUser);
        bool IsAppointmentCreationRestrictedForUser(string systemUser);
    }
}
