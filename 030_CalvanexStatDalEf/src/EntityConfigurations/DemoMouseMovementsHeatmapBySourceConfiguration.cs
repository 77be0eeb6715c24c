using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Dal.Ef.EntityConfigurations;

internal partial class DemoMouseMovementsHeatmapBySourceConfiguration : IEntityTypeConfiguration<DemoMouseMovementsHeatmapBySource>
{
}
