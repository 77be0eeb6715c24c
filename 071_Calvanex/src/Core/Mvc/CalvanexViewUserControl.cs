/*
 * Non-generic user control base that uses a dynamic model.
 */
using System.Web.Mvc;

namespace Calvanex.Core.Mvc
{
    public class CalvanexViewUserControl : CalvanexViewUserControl<dynamic>
    {
    }
}
