/*
 * Supplies an EntityModelBinder for model types that implement a generic IEntity interface. For
 * other types it returns null, so MVC falls back to its other binders.
 */
using System.Web.Mvc;
using JALNOTIX.Core.Data;

namespace Calvanex.Core.Data
{
    public class EntityModelBinderProvider : IModelBinderProvider
    {
        #region Members

        private IUnitOfWorkFactory _unitOfWorkFactory;
        public EntityModelBinderProvider()
        {
            // Taken from the executing module when the provider is created, so every binder it
            // returns shares that module's unit-of-work factory.
            _unitOfWorkFactory = JALNOTIX.Core.PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

        #endregion
        #region Methods

        public IModelBinder GetBinder(System.Type modelType)
        {
            // Matches the first generic interface whose definition is IEntity<>. For a type
            // implementing IEntity<int>, the id type below is int.
            var t = System.Linq.Enumerable.FirstOrDefault(modelType.GetInterfaces(),
                 interfaceType => (interfaceType.IsGenericType) && typeof(IEntity<>).IsAssignableFrom(interfaceType.GetGenericTypeDefinition()));
            if (t == null) return null;
            var idType = System.Linq.Enumerable.SingleOrDefault(t.GetGenericArguments());
            if (idType == null) return null;
            var repo = Repository.Of(modelType, idType);
            if (repo == null) return null;
            return new EntityModelBinder(idType, repo, _unitOfWorkFactory);
        }

        #endregion
    }
}
