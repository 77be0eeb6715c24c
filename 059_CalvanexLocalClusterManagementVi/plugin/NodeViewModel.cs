using System;

namespace Calvanex.LocalClusterManagement.ViewModels
{
    /// <summary>
    /// A node of the local cluster as the add and update forms show it.
    /// </summary>
    public class NodeViewModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string ReadableName { get; set; }

        public string AlternativeName { get; set; }

        public int Port { get; set; }

        public int? ProxyPort { get; set; }

        public int Quota { get; set; }

        public string ParametersText { get; set; }
    }
}
