/*
 * Extension method on CalvanexIcon whose icon postfix is null for every value.
 */
namespace Calvanex.UI {
    public static class CalvanexIconExtensions {

        public static string ToIconPostfix(this CalvanexIcon icon) {
            return null;
        }
    }

}
