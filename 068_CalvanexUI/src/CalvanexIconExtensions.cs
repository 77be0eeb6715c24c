/*
 * Maps each CalvanexIcon value to a lowercase hyphenated name suffix, such as "pencil-active", for
 * use in building icon names.
 */
namespace Calvanex.UI
{
    public static class CalvanexIconExtensions
    {
        public static string ToIconPostfix(this CalvanexIcon icon)
        {
            switch (icon)
            {
                case CalvanexIcon.DeleteActive:
                    return "delete-active";
                case CalvanexIcon.DeleteInactive:
                    return "delete-inactive";
                case CalvanexIcon.PencilActive:
                    return "pencil-active";
                case CalvanexIcon.PencilInactive:
                    return "pencil-inactive";
                // Any enum value without its own case, including ones added later, yields null.
                default:
                    return null;
            }
        }
    }
}
