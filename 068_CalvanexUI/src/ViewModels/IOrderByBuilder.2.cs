using System.Linq.Expressions;
using JALNOTIX.Core.Data;

namespace Calvanex.UI.ViewModels
{
}
