using JALNOTIX.Core.Initialization;

namespace Calvanex
{
    /// <summary>
    /// The product's edition, as the views ask it.
    /// </summary>
    public static class ProductInfo
    {
        public static bool IsEnterprise()
        {
            return CalvanexProductInfo.Mode == CalvanexProductMode.Enterprise;
        }
    }
}
