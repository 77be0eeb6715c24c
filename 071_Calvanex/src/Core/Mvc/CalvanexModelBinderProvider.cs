/*
 * Hands out an EntityModelBinder for every model type; that binder falls back to default binding
 * for non-entities.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Core.Mvc
{
	public class CalvanexModelBinderProvider : IModelBinderProvider
	{
		public IModelBinder GetBinder(Type modelType)
		{
			return new EntityModelBinder();
		}
	}
}
