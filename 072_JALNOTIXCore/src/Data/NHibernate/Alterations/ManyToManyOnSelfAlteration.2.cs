/*
 * Maps a collection property as a many-to-many link from a type to itself, through a join table
 * with ParentId and ChildId columns. The type is known only at runtime, so Alter closes the
 * generic helpers over it by reflection. It first builds the override action, then passes that
 * action to the model's Override.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace JALNOTIX.Core.Data.NHibernate.Alterations
{
	public class ManyToManyOnSelfAlteration : IAutoMappingAlteration
	{
		private readonly Type _mappingType;
		private readonly PropertyInfo _manyToManyProperty;

		public ManyToManyOnSelfAlteration(Type mappingType, PropertyInfo manyToManyProperty)
		{
			_mappingType = mappingType;
			_manyToManyProperty = manyToManyProperty;
		}

		private static Action<AutoMapping<T>> GetOverrideAction<T>(PropertyInfo propertyInfo)
		{
			var param = Expression.Parameter(typeof (T), "parent");
			// The property must be assignable to IEnumerable of the mapped type, or building this
			// lambda throws.
			var expression = Expression.Lambda<Func<T, IEnumerable<T>>>(Expression.Property(param, propertyInfo), param);
			
			return autoMapping => autoMapping.HasManyToMany(expression).ParentKeyColumn("ParentId").ChildKeyColumn("ChildId");
		}

		private static void DoOverride<T>(AutoPersistenceModel model, Action<AutoMapping<T>> action)
		{
			model.Override(action);
		}

		public void Alter(AutoPersistenceModel model)
		{
			// The helpers are looked up by their name strings, so renaming either private method
			// makes GetMethod return null and this chain fail.
			var genericOverrideAction = typeof (ManyToManyOnSelfAlteration)
				.GetMethod("GetOverrideAction", BindingFlags.NonPublic | BindingFlags.Static)
				.MakeGenericMethod(_mappingType)
				.Invoke(null, new object[] {_manyToManyProperty});

			typeof (ManyToManyOnSelfAlteration)
				.GetMethod("DoOverride", BindingFlags.NonPublic | BindingFlags.Static)
				.MakeGenericMethod(_mappingType)
				.Invoke(null, new[] {model, genericOverrideAction});
		}
	}
}
