/*
 * Output of building a study flow package: package bytes and a cloud URL.
 */
namespace Calvanex.Domain.LearningCenter
{
    public class StudyFlowPackageFactoryResult
    {
        public byte[] Package { get; set; }

        public string CloudUrl { get; set; }
    }
}
