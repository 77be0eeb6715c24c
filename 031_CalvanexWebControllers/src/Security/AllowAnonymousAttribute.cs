/*
 * Marker attribute with no members; its meaning comes from code that checks for it.
 */
using System;

namespace Calvanex.Web.Controllers.Security
{
    public class AllowAnonymousAttribute : Attribute
    {
    }
}
