/*
 * Binds an MVC action parameter to an entity. It reads "<model name>.Id" from the request,
 * converts it to the entity's id type and loads the entity from a repository inside a unit of
 * work.
 */
using System;
using System.Web.Mvc;
using JALNOTIX.Core.Data;

namespace Calvanex.Core.Data
{
    public class EntityModelBinder : IModelBinder
    {
        #region Members

        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepository _repo;
        private Type _idType;

        public EntityModelBinder(Type idType, IRepository repo, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _idType = idType;
            _unitOfWorkFactory = unitOfWorkFactory;
            _repo = repo;
        }

        #endregion
        #region Methods

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            string key = String.Format("{0}.Id", bindingContext.ModelName);
            var valueResult = bindingContext.ValueProvider.GetValue(key);
            if (valueResult == null)
                return null;
            // A missing key returns null before this line runs. A value that cannot be converted,
            // such as "abc" for an int id, makes ChangeType throw.
            var id = Convert.ChangeType(valueResult.AttemptedValue, _idType);
            Console.WriteLine(String.Format("key ({0}) => value ({1})", key, id));

            using (_unitOfWorkFactory.Create())
                return _repo.LoadById(id);
        }

        #endregion
    }
}
