/*
 * Base for read-only disconnected repositories whose GetAll takes loosely typed arguments. Its
 * helpers pull out a typed argument by position or by type and fall back to default instead of
 * throwing.
 */
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;

namespace JALNOTIX.Core.Data
{
    public abstract class BaseReadDisconnectedEntityRepositoryWithParams<TEntity> :
        BaseDisconnectedEntityRepository<TEntity>,
        IReadOnlyDisconnectedEntityRepository<TEntity>
    {
        protected BaseReadDisconnectedEntityRepositoryWithParams(INativeDbConnection nativeDbConnection, string table)
            : base(nativeDbConnection, table)
        {
        }

        protected TParam TryGetParamOrDefault<TParam>(object[] @params, int index)
        {
            try
            {
                // An index out of range, a null array or an element of another type all throw here
                // and end up as default(TParam).
                return (TParam)@params[index];
            }
            catch
            {
                return default;
            }
        }

        protected TParam TryGetDisorderedParamOrDefault<TParam>(object[] @params)
        {
            try
            {
                // Returns the first element whose runtime type matches. Null elements never match,
                // so order matters only when several elements share the type.
                foreach (object p in @params)
                    if (p is TParam result)
                        return result;

                return default;
            }
            catch
            {
                return default;
            }
        }

        public abstract ICollection<TEntity> GetAll(params object[] @params);
    }
}
