/*
 * Deserialized extended payload: client window size plus raw mouse coordinate arrays.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class DemoMouseMovementsHeatmapBySourceExtendedPayload {

    public UserInfoExtendedPayload? UserInfo { get; set; }

    public ICollection<long[]>? MouseMovements { get; set; }
}
