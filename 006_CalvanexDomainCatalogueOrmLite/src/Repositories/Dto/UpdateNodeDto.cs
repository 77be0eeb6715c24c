/*
 * Update shape for Nodes rows: ports, parameter and setting lists, local quota and distribution
 * label, activation key, activation number, last activation time and external path. By default
 * OrmLite stores complex properties such as the two NodeParamDto lists as serialized text in one
 * column each.
 */
using Calvanex.Domain.Catalogue.OrmLite.Schema.Dto;
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Nodes")]
    public class UpdateNodeDto
    {
        public int Port { get; set; }
        /// <summary>
        /// Nullable values here let an update write null into columns that need not apply to every
        /// node.
        /// </summary>
        public int? ProxyPort { get; set; }
        public IList<NodeParamDto> Params { get; set; }
        public IList<NodeParamDto> Settings { get; set; }
        public int? LocalNodeQuota { get; set; }
        public string LocalNodeDistributionLabel { get; set; }
        public string ActivatableNodeActivationKey { get; set; }
        public int? DefaultNodeActivationNumber { get; set; }
        public DateTime? DefaultNodeLastActivation { get; set; }
        public string ExternalNodePath { get; set; }
    }
}
