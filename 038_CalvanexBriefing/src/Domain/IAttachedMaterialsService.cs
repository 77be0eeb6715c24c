namespace Calvanex.Briefing.Domain
{
    using Calvanex.Briefing.Domain.Entities;
    using Calvanex.Briefing.Domain.NotPersisted;

    /// <summary>
    /// The i attached materials service.
    /// </summary>
    public interface IAttachedMaterialsService
    {
        /// <summary>
        /// The get attached materials.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <param name="workerId">
        /// The worker id.
        /// </param>
        /// <param name="date">
        /// The date.
        /// </param>
        /// <returns>
        /// The <see cref="AttachedMaterials"/>.
        /// </returns>
        AttachedMaterials GetAttachedMaterials(BriefingTestResult result, int? workerId = null, System.DateTime? date = null);
    }
}
