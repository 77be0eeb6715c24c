/*
 * Maps classes marked with SettingsContainerAttribute to rows of a settings table, with one
 * Setting per property that carries a ConfigKeyAttribute, keyed by that attribute's key. Get
 * reflects over the properties, loads each Setting through SettingsRepository, turns its text back
 * into the property type with GetUnserializedValue, and caches the finished object per type. Set
 * runs the reverse path through GetSerializedValue, flushes the session, drops the cache entry and
 * hands the new object to any observable provider. Simple values, enums, DateTime and generic
 * collections are stored as text, while entities and entity collections are stored by their Id and
 * resolved through a repository built at runtime for the entity's id type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections;
using Calvanex.Domain;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data.Specifications;
using System.Globalization;

namespace Calvanex.Configuration
{
  public static class Config
  {
    /// <summary>
    /// Both writing and parsing use this exact pattern, so a stored DateTime keeps only whole
    /// seconds and no Kind.
    /// </summary>
    private const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

    /// <summary>
    /// Instance properties of any visibility are read, so private or protected properties with a
    /// ConfigKeyAttribute take part too.
    /// </summary>
    private static readonly BindingFlags _bindingFlags;
    /// <summary>
    /// Types written with Convert.ToString and read back with Convert.ChangeType. String is listed
    /// here so that it is handled before the IEnumerable branch, which it would otherwise fall
    /// into.
    /// </summary>
    private static readonly Type[] _allowedTypes;
    /// <summary>
    /// Holds one ConfigurationProvider&lt;T&gt; per settings type, created by GetObservable and
    /// passed new values by Set.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, object> _observables;
    /// <summary>
    /// Settings objects built by Get, keyed by type; Set removes an entry so that the next Get
    /// rebuilds the object from the database.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, object> _cache;

    static Config()
    {
      _bindingFlags = BindingFlags.FlattenHierarchy | BindingFlags.Public
        | BindingFlags.NonPublic | BindingFlags.Instance;
      _allowedTypes = new Type[]
      {
        typeof(short), typeof(int), typeof(long),
        typeof(ushort), typeof(uint), typeof(ulong),
        typeof(byte), typeof(sbyte), typeof(float),
        typeof(double), typeof(char), typeof(string),
        typeof(bool), typeof(Guid)
      };
      _observables = new ConcurrentDictionary<Type, object>();
      _cache = new ConcurrentDictionary<Type, object>();
    }

    /// <summary>
    /// Throws unless the type or a base class carries SettingsContainerAttribute; every public Get
    /// and Set path calls it first.
    /// </summary>
    private static void EnsureSettingsContainer(Type type)
    {
      var attrs = type.GetCustomAttributes(typeof(SettingsContainerAttribute), true).SingleOrDefault();
      if (attrs == null) throw new InvalidOperationException("Not SettingsContainer");
    }

    /// <summary>
    /// Returns null for properties without ConfigKeyAttribute, which makes Set and DeploySetting
    /// skip them.
    /// </summary>
    private static string GetConfigKey(PropertyInfo property)
    {
      var attr = property.GetCustomAttributes(typeof(ConfigKeyAttribute), true).SingleOrDefault() as ConfigKeyAttribute;
      return (attr != null) ? attr.Key : null;
    }

    /// <summary>
    /// Yields TId of the first IEntity&lt;TId&gt; the type implements, or null when it implements
    /// none; the rest of the class uses this to tell entities from other values.
    /// </summary>
    private static Type GetEntityIdType(Type entityType)
    {
      return entityType.GetInterfaces()                               // Запрашиваем интерфейсы класса
        .Where(i => i.IsGenericType)                                  // Только обобщенные
        .Where(i => i.GetGenericTypeDefinition().Equals(typeof(IEntity<>)))  // Которые обобщение от IEntity<>
        .Select(i => i.GetGenericArguments().First())                 // Берем первый аргумент обобщения
        .FirstOrDefault();                                            // Берем любой дающийся
    }

    /// <summary>
    /// Overload for callers that don't need the id type.
    /// </summary>
    private static IRepository CreateUniversalRepository(Type entityType, ISessionManager sessionManager)
    {
      Type entityIdType;
      return CreateUniversalRepository(entityType, sessionManager, out entityIdType);
    }

    /// <summary>
    /// Closes UniversalRepository over the entity type and its id type and creates it with the
    /// given session manager, falling back to the executing module's database. Returns null when
    /// the type implements no IEntity&lt;&gt;, and the out parameter is then null.
    /// </summary>
    private static IRepository CreateUniversalRepository(Type entityType, ISessionManager sessionManager, out Type entityIdType)
    {
      entityIdType = GetEntityIdType(entityType);
      if (entityType == null || entityIdType == null) return null;
      var universalType = typeof(UniversalRepository<,>).MakeGenericType(entityType, entityIdType);
      return Activator.CreateInstance(universalType,
        sessionManager ?? PContext.ExecutingModule.Database.GetSessionManager()) as IRepository;
    }

    /// <summary>
    /// Turns a property value into the text stored in Setting.Value, or null when it can't be
    /// represented. The order of tests matters: allowed types (including string) and enums come
    /// first, then DateTime, then generic collections, and any other type is stored by its public
    /// Id property. Example: a List&lt;string&gt; holding "a,b" and "c" becomes a\,b,c; a list of
    /// entities with Ids 4 and 9 becomes 4,9.
    /// </summary>
    private static string GetSerializedValue(object value, Type propertyType)
    {
      string result;
      if (value == null) result = null;
      else if (_allowedTypes.Any(t => t.Equals(propertyType)) || typeof(Enum).IsAssignableFrom(propertyType)) result = Convert.ToString(value);
      else if (typeof(DateTime).Equals(propertyType)) result = ((DateTime)value).ToString(DateTimeFormat);
      else
      {
        PropertyInfo pi = null;
        if (typeof(IEnumerable).IsAssignableFrom(propertyType))
        {
          // Non-generic collections have no element type to read back, so they are stored as null.
          if (!propertyType.IsGenericType) result = null;
          else
          {
            // The collection type must have exactly one generic argument; SingleOrDefault throws
            // for two or more, as with a dictionary.
            var underlyingType = propertyType.GetGenericArguments().SingleOrDefault();
            if (typeof(IEntity).IsAssignableFrom(underlyingType))
            {
              // Entity elements are written by Id; without a public Id property the whole value is
              // stored as null.
              pi = underlyingType.GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
              if (pi == null) return null;
            }
            var items = new List<object>();
            foreach (var e in value as IEnumerable)
            {
              var item = pi != null ? pi.GetValue(e, null) : e;
              // A comma inside an item is escaped as backslash-comma, so GetUnserializedValue can
              // split on bare commas.
              items.Add(Convert.ToString(item).Replace(",", "\\,"));
            }
            result = String.Join(",", items);
          }
        }
        else
        {
          // Any other type is treated as an entity reference and stored by its Id; with no Id
          // property the value becomes null.
          pi = propertyType.GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
          if (pi != null) result = Convert.ToString(pi.GetValue(value, null));
          else result = null;
        }
      }
      return result;
    }

    /// <summary>
    /// Reverses GetSerializedValue. A missing row or null text yields the type's default (null for
    /// reference types, 0 for int), and DeploySetting keeps the object's existing value only when
    /// this method returns null.
    /// </summary>
    private static object GetUnserializedValue(Setting setting, Type propertyType, ISessionManager sessionManager)
    {
      object result;
      if (setting == null || setting.Value == null)
        result = propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
      else if (typeof(Guid).Equals(propertyType)) result = Guid.TryParse(setting.Value, out var parsedGuid) ? parsedGuid : default(Guid);
      else if (_allowedTypes.Any(t => t.Equals(propertyType)))
        result = Convert.ChangeType(setting.Value, propertyType);
      else if (typeof(Enum).IsAssignableFrom(propertyType))
      {
        // Enum.Parse accepts a member name or a number; text it can't parse yields the enum's zero
        // value.
        try
        {
          result = Enum.Parse(propertyType, setting.Value);
        }
        catch
        {
          result = Activator.CreateInstance(propertyType);
        }
      }
      else if (typeof(DateTime).Equals(propertyType))
      {
        // Text that doesn't match DateTimeFormat exactly yields DateTime.MinValue.
        result = DateTime.TryParseExact(setting.Value, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate) ? parsedDate : default(DateTime);
      }
      else if (typeof(IEnumerable).IsAssignableFrom(propertyType))
      {
        if (!propertyType.IsGenericType) result = null;
        else
        {
          // A fresh Guid string stands in for escaped commas during the split, so stored text
          // a\,b,c splits into "a,b" and "c" once the placeholder is put back; empty entries are
          // dropped.
          var guid = Guid.NewGuid().ToString();
          var values = setting.Value.Replace("\\,", guid);
          var strValues = values.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
          var boxedItems = new List<object>();
          var underlyingType = propertyType.GetGenericArguments().SingleOrDefault();
          if (typeof(IEntity).IsAssignableFrom(underlyingType))
          {
            Type idType;
            // Each element is an Id, converted to the entity's id type and loaded with LoadById;
            // if no repository can be built, the whole collection is null.
            var repo = CreateUniversalRepository(underlyingType, sessionManager, out idType);
            if (repo == null) return null;
            foreach (var v in strValues)
            {
              var id = Convert.ChangeType(v.Replace(guid, ","), idType);
              boxedItems.Add(repo.LoadById(id));
            }
          }
          else
          {
            foreach (var v in strValues)
            {
              var item = Convert.ChangeType(v.Replace(guid, ","), underlyingType);
              boxedItems.Add(item);
            }
          }
          // Enumerable.Cast<T> is closed over the element type at runtime, so the result is an
          // IEnumerable<T> rather than a list of object, and the property setter can take it.
          var mi = typeof(Enumerable).GetMethod("Cast", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(new Type[] { underlyingType });
          result = mi.Invoke(null, new object[] { boxedItems });
        }
      }
      else
      {
        // Any other type is loaded as an entity by Id; a type without IEntity<> falls back to its
        // default value.
        Type entityIdType;
        var repo = CreateUniversalRepository(propertyType, sessionManager, out entityIdType);
        if (repo != null)
          result = repo.LoadById(Convert.ChangeType(setting.Value, entityIdType));
        else
          result = propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
      }
      return result;
    }

    /// <summary>
    /// Writes every keyed property as one Setting row, recording the property type's full name, and
    /// then flushes. The cache entry is removed only after the flush, so the next Get reads the new
    /// rows, and an existing observable for T gets the same object through Notify.
    /// </summary>
    public static void Set<T>(T settings, ISessionManager sessionManager = null) where T : class
    {
      EnsureSettingsContainer(typeof(T));

      var pis = typeof(T).GetProperties(_bindingFlags);
      var repo = new SettingsRepository(sessionManager ?? PContext.ExecutingModule.Database.GetSessionManager());
      foreach (var pi in pis)
      {
        var key = GetConfigKey(pi);
        if (key == null)
        {
          continue;
        }

        var settingValue = GetSerializedValue(pi.GetValue(settings, null), pi.PropertyType);
        repo.Set(key, pi.PropertyType.FullName, settingValue);
      }
      repo.Flush();

      object dummy;
      _cache.TryRemove(typeof(T), out dummy);

      object obs;
      if (_observables.TryGetValue(typeof(T), out obs))
        (obs as ConfigurationProvider<T>).Notify(settings);
    }

    /// <summary>
    /// Returns the single provider for the type, seeded with the current settings from Get. If two
    /// callers race past the TryGetValue check, GetOrAdd keeps the first provider stored, so both
    /// get the same instance.
    /// </summary>
    public static ConfigurationProvider<T> GetObservable<T>() where T : class
    {
      var value = Get<T>();
      // Возможно, уже существует.
      object obj;
      if (_observables.TryGetValue(typeof(T), out obj)) return (ConfigurationProvider<T>)obj;

      var provider = new ConfigurationProvider<T>(value);

      return (ConfigurationProvider<T>)_observables.GetOrAdd(typeof(T), provider);
    }

    /// <summary>
    /// The cast holds because Get(Type) returns either a new instance of typeof(T) or the object
    /// cached under that type.
    /// </summary>
    public static T Get<T>(ISessionManager sessionManager = null) where T : class
    {
      return (T)Get(typeof(T), sessionManager);
    }

    public static T GetWithoutCache<T>(ISessionManager sessionManager = null) where T : class
    {
      return (T)GetWithoutCache(typeof(T), sessionManager);
    }

    /// <summary>
    /// True for generic collections whose single element type implements IEntity and some
    /// IEntity&lt;TId&gt;; these and single entities are the properties UpdateEntities reloads.
    /// </summary>
    private static bool IsEntityCollection(PropertyInfo info)
    {
      if (!typeof(IEnumerable).IsAssignableFrom(info.PropertyType)) return false;
      if (!info.PropertyType.IsGenericType) return false;
      var underlyingType = info.PropertyType.GetGenericArguments().SingleOrDefault();
      if (!typeof(IEntity).IsAssignableFrom(underlyingType)) return false;
      if (GetEntityIdType(underlyingType) == null) return false;
      return true;
    }

    private static bool IsEntity(PropertyInfo info)
    {
      return GetEntityIdType(info.PropertyType) != null;
    }

    /// <summary>
    /// Loads one keyed property from its Setting row into config. Reference-type defaults set by
    /// the constructor survive a missing row, but value types receive their default instead, so an
    /// int becomes 0.
    /// </summary>
    private static void DeploySetting(SettingsRepository repo, ISessionManager sessionManager, PropertyInfo info, object config)
    {
      var key = GetConfigKey(info);
      if (key == null) return;
      var setting = repo.GetById(key);
      var boxed = GetUnserializedValue(setting, info.PropertyType, sessionManager);
      if (info.GetValue(config, null) != null && boxed == null)
        return; // Подавляем перезаписывание с Null
      info.SetValue(config, boxed, null);
    }

    /// <summary>
    /// Re-reads the entity and entity-collection properties of a cached settings object through the
    /// given session and leaves simple values as cached; it changes the cached object in place.
    /// </summary>
    private static object UpdateEntities(object o, ISessionManager sessionManager)
    {
      var repo = new SettingsRepository(sessionManager ?? PContext.ExecutingModule.Database.GetSessionManager());
      var pis = o.GetType().GetProperties(_bindingFlags);
      foreach (var pi in pis)
      {
        if (IsEntityCollection(pi) || IsEntity(pi))
          DeploySetting(repo, sessionManager, pi, o);
      }
      return o;
    }

    /// <summary>
    /// A cache hit still goes through UpdateEntities, so entity references come from the caller's
    /// session. A miss builds the object, fills every keyed property and stores it; if two threads
    /// build at once, TryAdd keeps the first object, but each caller gets the object it built.
    /// </summary>
    public static object Get(Type type, ISessionManager sessionManager = null)
    {
      EnsureSettingsContainer(type);
      object cached;
      if (_cache.TryGetValue(type, out cached)) return UpdateEntities(cached, sessionManager);

      object config = Activator.CreateInstance(type);
      var pis = type.GetProperties(_bindingFlags);
      var repo = new SettingsRepository(sessionManager ?? PContext.ExecutingModule.Database.GetSessionManager());
      foreach (var pi in pis)
        DeploySetting(repo, sessionManager, pi, config);
      _cache.TryAdd(type, config);
      return config;
    }

    /// <summary>
    /// Always builds a fresh object from the database; TryAdd stores it only when nothing is cached
    /// for the type yet, so an existing cache entry is left as it was.
    /// </summary>
    public static object GetWithoutCache(Type type, ISessionManager sessionManager = null)
    {
      EnsureSettingsContainer(type);

      object config = Activator.CreateInstance(type);
      var pis = type.GetProperties(_bindingFlags);
      var repo = new SettingsRepository(sessionManager ?? PContext.ExecutingModule.Database.GetSessionManager());
      foreach (var pi in pis)
        DeploySetting(repo, sessionManager, pi, config);
      _cache.TryAdd(type, config);
      return config;
    }

    /// <summary>
    /// Generic repository created by reflection in CreateUniversalRepository for any entity type
    /// and its id type.
    /// </summary>
    private class UniversalRepository<TEntity, TId> : NHibernateRepository<TEntity, TId> where TEntity : class, IEntity<TId>
    {
      public UniversalRepository(ISessionManager sessionManager) : base(sessionManager) { }

      /// <summary>
      /// Saves the entity only if the session doesn't already hold it.
      /// </summary>
      public override void Save(TEntity entity)
      {
        if (!Session.Contains(entity)) Session.Save(entity);
      }
    }

    /// <summary>
    /// Access to the settings table, with the config key as the string id.
    /// </summary>
    private class SettingsRepository : NHibernateRepository<Setting, string>
    {
      public SettingsRepository(ISessionManager sessionManager) : base(sessionManager) { }

      /// <summary>
      /// Upsert by key: an existing row is changed in place and written on the next flush, and a
      /// new row is saved to the session.
      /// </summary>
      public void Set(string id, string type, string value)
      {
        var setting = GetById(id);
        var isNew = setting == null;
        if (isNew) setting = new Setting();
        setting.Id = id;
        setting.Type = type;
        setting.Value = value;
        if (isNew) Session.Save(setting);
      }

      public void Flush()
      {
        // Set calls this once, after all properties are written.
        Session.Flush();
      }
    }
  }
}
