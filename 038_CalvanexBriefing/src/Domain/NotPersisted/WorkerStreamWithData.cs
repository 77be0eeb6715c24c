/*
 * Bundles a stream with a required-worker-number flag, a system user and existing profiles in one
 * object; nothing here opens or disposes the stream.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class WorkerStreamWithData
    {
        public Stream Stream { get; set; }

        public bool IsRequiredWorkerNumber { get; set; }

        public SystemUser SystemUser { get; set; }

        public List<Profile> ExistingProfiles { get; set; }
    }
}
