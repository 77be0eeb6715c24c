/*
 * Fixed-value Catalogue that returns the hash, timestamp and branch array given to its
 * constructor.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
 
namespace Calvanex.Courses.Generation.Generators.Catalogue.Dto
{
    public class SimpleCatalogue : Domain.Catalogue.Entities.Catalogue
    {
        private string _hash;
        private DateTime _timestamp;
        private ContainerBranch[] _branches;

        public SimpleCatalogue(string hash, DateTime timestamp, ContainerBranch[] branches)
        {
            // A blank hash or a null branch array is rejected. An empty array and any timestamp
            // are accepted, and the array is stored as passed, not copied.
            if(string.IsNullOrWhiteSpace(hash)) throw new ArgumentException("hash should contain non-empty value.");
            if(branches == null) throw new ArgumentNullException("branches");

            this._hash = hash;
            this._timestamp = timestamp;
            this._branches = branches;
        }

        public override string Hash { get { return this._hash; } }

        public override DateTime Timestamp { get { return this._timestamp; } }

        public override ContainerBranch[] Branches { get { return this._branches; } }
    }
}
