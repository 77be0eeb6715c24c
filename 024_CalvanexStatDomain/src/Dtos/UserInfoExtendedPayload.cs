/*
 * Client info from the extended payload; the heatmap decorator needs WindowSize to hold at least
 * two entries.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class UserInfoExtendedPayload {

    public int[]? WindowSize { get; set; }
}
