/*
 * OrmLite row holding a percent for one topic and branch pair.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("NormativeExcerptTopicPercents")]
	public class GeneratedFromNormativesTopicPercent
	{
		/// <summary>
		/// Read-only string key that OrmLite treats as primary key by its Id naming convention;
		/// topic 3 with branch 12 gives "3/12".
		/// </summary>
		public string Id
		{
			get { return NormativeExcerptTopicId + "/" + this.GeneratedFromNormativesUserMaterialBranchId;  }
		}

		[ForeignKey(typeof(NormativeExcerptTopic))]
		public int NormativeExcerptTopicId { get; set; }

		[ForeignKey(typeof(Branch))]
		public int GeneratedFromNormativesUserMaterialBranchId { get; set; }

		public double Percent { get; set; }
	}
}
