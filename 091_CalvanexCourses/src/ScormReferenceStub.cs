/*
 * Serialized form of a SCORM reference inside a package; ToMember turns it into a
 * CourseScormReference bound to the folder named by Directory under the course partition, together
 * with the course's source and Id.
 */
using System;
using Calvanex.Courses.Stubs;
using ProtoBuf;

namespace Calvanex.Courses
{
    [ProtoContract]
    public class ScormReferenceStub : StubBase<ICourseFacade, CourseScormReference>
    {
        [ProtoMember(1)]
        public override Guid Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Link { get; set; }

        [ProtoMember(4)]
        public string Directory { get; set; }

        public override CourseScormReference ToMember(ICourseFacade facade)
        {
            return new CourseScormReference(this, facade.CourseDirectory.GetDirectory(this.Directory), facade.CourseInfo.Source, facade.CourseInfo.Id);
        }
    }
}
