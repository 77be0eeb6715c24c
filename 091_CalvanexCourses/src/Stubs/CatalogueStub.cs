/*
 * A protobuf-serializable in-memory catalogue that holds a course type, an area tree and links
 * from materials to area nodes, with no file behind it.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Security.Cryptography;
using Calvanex.Core;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using JALNOTIX.Core;
using ProtoBuf;
using Encoding = System.Text.Encoding;

namespace Calvanex.Courses.Stubs
{
    [ProtoContract]
    public class CatalogueStub : ICatalogueFacade, IDisposable
    {
        public CatalogueStub()
        {
            Areas = new List<CourseAreaNode>();
            MaterialMembership = new Dictionary<UniqueObject, CourseAreaNodeReference[]>();
        }

        [ProtoMember(1)]
        public CourseType CatalogueType { get; set; }

        [ProtoMember(2)]
        public IDictionary<UniqueObject, CourseAreaNodeReference[]> MaterialMembership { get; set; }

        [ProtoMember(3)]
        public IList<CourseAreaNode> Areas { get; set; }

        #region Implementation of ICatalogueFacade
        /// <summary>
        /// With no file behind the stub, FileName is null and TimeStamp is DateTime.MinValue.
        /// </summary>
        string ICatalogueFacade.FileName
        {
            get { return null; }
        }

        DateTime ICatalogueFacade.TimeStamp
        {
            get { return DateTime.MinValue; }
        }
        #endregion

        /// <summary>
        /// Holds no resources, so disposing does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
