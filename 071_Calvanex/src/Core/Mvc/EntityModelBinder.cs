/*
 * Model binder that turns posted ids into entity objects. For a concrete class implementing
 * IEntity<int>, it creates a new instance with only Id set from the posted value. For IEnumerable,
 * IList or ICollection of such a class, it does the same for each item of a comma-separated list.
 * Anything else, an empty value or an unparsable id goes to DefaultModelBinder.
 */
using System;
using System.Web.Mvc;
using JALNOTIX.Core.Data;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Calvanex.Core.Mvc
{
	public class EntityModelBinder : DefaultModelBinder
	{
		/// <summary>
		/// Only these generic definitions count as entity collections, so a parameter typed
		/// List&lt;T&gt; or an array goes to the base binder.
		/// </summary>
		private static readonly Type[] _collectionTypes = new[]
		{
			typeof(IEnumerable<>),
			typeof(IList<>),
			typeof(ICollection<>)
		};

		protected virtual bool CheckType(Type type)
		{
			// Activator.CreateInstance needs a concrete class, so interfaces and abstract types
			// are not treated as entities.
			return type.IsClass && !type.IsAbstract;
		}

		protected virtual bool ModelIsEntity(Type type)
		{
			return CheckType(type) && typeof(IEntity<int>).IsAssignableFrom(type);
		}

		protected virtual bool ModelIsEntityCollection(Type type)
		{
			if (!type.IsGenericType || !_collectionTypes.Contains(type.GetGenericTypeDefinition()))
				return false;

			Type listType = type.GetGenericArguments().First();
			return ModelIsEntity(listType);
		}

		protected virtual bool TryCreateEntity(string id, Type entityType, out object entity)
		{
			int entityId;

			if (int.TryParse(id, out entityId))
			{
				var item = Activator.CreateInstance(entityType) as IEntity<int>;
				if (item != null)
				{
					item.Id = entityId;
					entity = item;
					return true;
				}
			}

			entity = null;
			return false;
		}

		public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			var value = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

			if (value != null && !String.IsNullOrEmpty(value.AttemptedValue))
			{
				if (ModelIsEntity(bindingContext.ModelType))
				{
					object entity;

					if (TryCreateEntity(value.AttemptedValue, bindingContext.ModelType, out entity))
						return entity;
				}
				else if (ModelIsEntityCollection(bindingContext.ModelType))
				{
					Type entityType = bindingContext.ModelType.GetGenericArguments().First();
					Type entityListType = typeof(List<>).MakeGenericType(entityType);
					var entityList = (IList)Activator.CreateInstance(entityListType);
                    
					// Empty entries are dropped, so "3,,7" yields entities with Id 3 and 7. One
					// unparsable id, as in "3,x", drops the whole list and falls through to the
					// base binder.
					string[] array = value.AttemptedValue.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
					bool success = true;

					foreach (string id in array)
					{
						object entity;

						if (TryCreateEntity(id, entityType, out entity))
						{
							entityList.Add(entity);
						}
						else
						{
							success = false;
							break;
						}
					}

					if (success)
						return entityList;
				}
			}

			return base.BindModel(controllerContext, bindingContext);
		}
	}
}
