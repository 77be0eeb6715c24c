/*
 * Clamps a time span into the range from zero to a maximum; for example, minus 5 minutes gives
 * zero, and 45 minutes with a 30-minute maximum gives 30.
 */
namespace Calvanex.Stat.Domain.Extensions;

public static class TimeSpanExtensions {

    public static TimeSpan FetchMax(this TimeSpan value, TimeSpan maxValue) {

        if(value <= TimeSpan.Zero)
            return TimeSpan.Zero;

        if(value >= maxValue)
            return maxValue;

        return value;
    }
}
