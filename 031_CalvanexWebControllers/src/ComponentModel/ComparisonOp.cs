/*
 * Two comparison directions; Greater is the default value, 0.
 */
namespace Calvanex.Web.Controllers.ComponentModel
{
    public enum ComparisonOp
    {
        Greater,
        Less,
    }
}
