/*
 * Matches a constructor parameter by its type or by its name, where the name comparison ignores
 * case.
 */
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
    public class ParamConstructorBinder : IConstructorBinder
    {
        #region Field(s)

        private string _paramName;
        private System.Type _paramType;

        #endregion Field(s)

        #region Constructor(s)

        public ParamConstructorBinder(string paramName)
        {
            _paramName = paramName;
        }

        public ParamConstructorBinder(System.Type paramType)
        {
            _paramType = paramType;
        }

        #endregion Constructor(s)

        #region Method(s)


        public bool CanBind(ConstructorInfo ctorInfo, ParameterInfo paramInfo)
        {
            // Neither criterion set means nothing matches.
            if (_paramName == null && _paramType == null)
            {
                return (false);
            }

            // A criterion left unset is skipped, so a type-only binder accepts any parameter name
            // and a name-only binder accepts any type.
            return
                (
                    (
                        _paramType == null
                        || paramInfo.ParameterType.Equals(_paramType)
                    )
                    &&
                    (
                        _paramName == null
                        || paramInfo.Name.Equals(_paramName, System.StringComparison.InvariantCultureIgnoreCase)
                    )
                );
        }

        #endregion Method(s)
    }
}
