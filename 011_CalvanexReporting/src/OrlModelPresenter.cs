/*
 * Builds the parameter-form elements for a report from the variables declared in an interpreted
 * ORL template, and serves the entity lookups those elements call. GetElements walks the
 * non-internal variables of the interpreter's DOM. For each one, GetElement picks an endpoint by
 * variable name, takes the label from the compiled caption and chooses one configuration path:
 * provider variable, tree group, or the declared type. A variable whose type matches no rule
 * yields no element. Attribute flags are added afterwards, and only for
 * VariableDeclarationStatement variables. GetEntityEnumerable resolves an entity type by name,
 * queries the repository, keeps only active rows for IPermanent types and orders the rows through
 * a reflected generic helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Reporting
{
  public class OrlModelPresenter : IReportPresenter
  {
    /// <summary>
    /// Holds the open generic helper, which ToOrderedEnumerable closes over each element type; it
    /// is found by its name string, so renaming ToOrderedEnumerableInternal leaves this null.
    /// </summary>
    private static readonly MethodInfo ToOrderedMethod = typeof (OrlModelPresenter).GetMethod("ToOrderedEnumerableInternal", BindingFlags.NonPublic | BindingFlags.Static);

    private readonly OrlInterpreter _interpreter;

    private static readonly string hashSeparator = "#";
    private static readonly string columnSeparator = ",";
    /// <summary>
    /// Maps a variable name to the endpoint its element loads data from. Entries that set no
    /// Separator or Method keep whatever EndpointConfig gives them.
    /// </summary>
    private static readonly Dictionary<string, EndpointConfig> _endpoints = new Dictionary<string, EndpointConfig>
    {
      {"Employee", new EndpointConfig{Url = "/Admin/Report/LookupCachedEmployeeName"}},
      {"Group", new EndpointConfig {Url = "/Admin/Report/LookupCachedGroupName"}},
      {"StudyFlows", new EndpointConfig {Url = "/Admin/Report/LookupStudyFlows", Separator = hashSeparator}},
      {"Material", new EndpointConfig{Url = "/Admin/Report/LookupCachedCourseName"}},
      {"MaterialGuids", new EndpointConfig{Url = "/Admin/Report/LookupAllMaterialsFromStat"}},
      {"Company", new EndpointConfig{Url = "/Admin/Report/LookupCachedCompanyName"}},
      {"OrderBy", new EndpointConfig{Url = "/Admin/Report/GetOrderByOptions"}},
      {"FullNameOrderBy", new EndpointConfig{Url = "/Admin/Report/GetFullNameOrderByOptions"}},
      {"ActualGroups", new EndpointConfig{Url = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser", Separator = columnSeparator, Method = HttpMethod.GET}},
      {"Groups", new EndpointConfig{Url = "/Admin/Report/LookupGroups", Separator = String.Empty}},
      {"CompanyList", new EndpointConfig{Url = "/Admin/Report/LookupCachedUniqueCompanyName"}},
      {"EmployeeList", new EndpointConfig{Url = "/Admin/Report/LookupCachedUniqueEmployeeName"}},
      {"CourseList", new EndpointConfig{Url = "/Admin/Report/LookupCachedUniqueCourseName"}},
      {"ProfileList", new EndpointConfig{Url = "/Admin/GroupsTreeData/GetScrollProfilesAvailibleForCurrentSystemUserForTemplate"}}
    };


    /// <summary>
    /// Names shown as autocomplete inputs. They are checked after the bool test, so a bool variable
    /// with one of these names is still a checkbox.
    /// </summary>
    private static readonly HashSet<string> _autocompleteFields = new HashSet<string>
    {
      "OrderBy", "FullNameOrderBy", "Company", "Employee"
    };

    /// <summary>
    /// Names shown as tables. They are checked only after the IEntity test, so a named variable
    /// whose type is an entity becomes a single-select scroll instead.
    /// </summary>
    private static readonly HashSet<string> _tableFields = new HashSet<string>
    {
      "CompanyList", "EmployeeList", "CourseList"
    };

    public OrlModelPresenter(OrlInterpreter interpreter)
    {
      if (interpreter == null) throw new ArgumentNullException("interpreter");

      _interpreter = interpreter;
    }

    /// <summary>
    /// AsEnumerable moves ordering into memory. Natural order is used if T implements
    /// IComparable&lt;T&gt;, then the name comparer for INamedEntity, then a string comparer if
    /// ToString is overridden. Otherwise the repository order is kept.
    /// </summary>
    private static IEnumerable<T> ToOrderedEnumerableInternal<T>(IQueryable<T> source) where T : class, IEntity
    {
      if (typeof(IComparable<T>).IsAssignableFrom(typeof(T)))
        return source.AsEnumerable().OrderBy(o => o);

      if (typeof(INamedEntity).IsAssignableFrom(typeof (T)))
        return source.AsEnumerable().OrderBy(o => o, new NamedEntityComparer<T>());

      // DeclaringType stays object unless some type in T's hierarchy overrides ToString.
      if (typeof(T).GetMethod("ToString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy).DeclaringType != typeof(object))
        return source.AsEnumerable().OrderBy(o => o, new ConvertedToStringComparer<T>());

      return source.AsEnumerable();
    }

    private static IEnumerable<IEntity> ToOrderedEnumerable(IQueryable source)
    {
      // Invoke takes a null target because the helper is static. The cast holds because T is
      // constrained to class and IEntity, and IEnumerable<T> is covariant.
      return (IEnumerable<IEntity>) ToOrderedMethod.MakeGenericMethod(source.ElementType).Invoke(null, new[]{ source });
    }

    /// <summary>
    /// For "Materials", the endpoint depends on whether the variable is a provider: without one it
    /// is LookupMaterials with the hash separator, with one it is LookupAllMaterials with an empty
    /// separator. Every other name goes to the dictionary.
    /// </summary>
    private EndpointConfig GetEndpoint(IVariableDeclaration variable, ProviderVariableDeclarationStatement provider)
    {
      if (variable.Name == "Materials")
      {
        if (provider == null)
        {
          return new EndpointConfig
          {
            Url = "/Admin/Report/LookupMaterials",
            Separator = hashSeparator
          };
        }

        // NOTE: Это сделано для того, чтобы в протоколе можно было указать не версионный курс. 
        return new EndpointConfig
        {
          Url = "/Admin/Report/LookupAllMaterials",
          Separator = string.Empty
        };
      }

      EndpointConfig conf;
     // An unknown name leaves conf null, and the entity and collection paths later fill in a
     // generic lookup endpoint.
     _endpoints.TryGetValue(variable.Name, out conf);
      return conf;
    }

    /// <summary>
    /// typeName is appended to the query string exactly as given.
    /// </summary>
    private EndpointConfig CreateEntityEndpoint(string typeName)
    {
      return new EndpointConfig
      {
        Url = "/Admin/Report/LookupEntities?entityName=" + typeName,
        Separator = string.Empty,
        Method = HttpMethod.GET
      };
    }

    /// <summary>
    /// Lazy iterator, so each enumeration configures the elements again. Variables that yield null
    /// are skipped.
    /// </summary>
    public IEnumerable<TemplateElement> GetElements()
    {
      foreach (var v in _interpreter._dom.Variables.Where(pv => !pv.IsInternal))
      {
        var element = GetElement(v);
        if (element != null)
          yield return element;
      }
    }

    /// <summary>
    /// Only one of the three casts decides the path, but the type path receives variable, which is
    /// null when v is some other IVariableDeclaration.
    /// </summary>
    private TemplateElement GetElement(IVariableDeclaration v)
    {
      var providerVar = v as ProviderVariableDeclarationStatement;
      var treeGroup = v as TreeGroupStatement;
      var variable = v as VariableDeclarationStatement;

      var element = new TemplateElement
      {
        Name = v.Name,
        Endpoint = GetEndpoint(v, providerVar),
        Label = v.Caption.Compile(null).ToString()
      };

      // The order sets the priority: provider first, then tree group, then the type rules.
      var configuredElement =
        providerVar != null
          ? ConfigureProviderElement(element, providerVar)
          : (treeGroup != null
              ? ConfigureTreeGroupElement(element, treeGroup)
              : ConfigureByTypeElement(element, v, variable));

      // A null result means the variable gets no form element at all.
      if (configuredElement != null)
        ConfigureAttributes(configuredElement, variable);

      return configuredElement;
    }

    private TemplateElement ConfigureProviderElement(TemplateElement element, ProviderVariableDeclarationStatement providerVar)
    {
      element.Type = ElementType.VirtualScroll;
      element.IsMultipleSelect = providerVar.Multiple;
      // A single-select provider is never required. For example, Multiple true and NotRequired
      // false gives Required true.
      element.Required = providerVar.Multiple && !providerVar.NotRequired;
      return element;
    }

    private TemplateElement ConfigureTreeGroupElement(TemplateElement element, TreeGroupStatement treeGroup)
    {
      element.Type = ElementType.VirtualScroll;
      element.Name = treeGroup.Name;
      // SingleSelect is inverted, so a tree group is multi-select unless it says otherwise.
      element.IsMultipleSelect = !treeGroup.SingleSelect;
      return element;
    }

    /// <summary>
    /// Type rules are tried in order and the first match returns.
    /// </summary>
    private TemplateElement ConfigureByTypeElement(TemplateElement element, IVariableDeclaration v, VariableDeclarationStatement variable)
    {
      var rawType = v.Type;

      if (rawType == typeof(bool))
      {
        element.Type = ElementType.Checkbox;
        return element;
      }

      if (_autocompleteFields.Contains(v.Name))
      {
        element.Type = ElementType.Autocomplete;
        return element;
      }

      if (rawType == typeof(int) || rawType == typeof(double) || rawType == typeof(string))
      {
        element.Type = ElementType.Input;
        // Null when the variable has no default; otherwise it is the display form of the compiled
        // default.
        element.DefaultValue = v.DefaultValue?.CompileDisplay();

        return element;
      }

      if (rawType == typeof(DateTime))
      {
        element.Type = ElementType.Datepicker;

        element.DefaultValue = v.DefaultValue?.CompileDisplay();

        return element;
      }

      // Entity variables dereference variable here, so v must be a VariableDeclarationStatement. A
      // name-based endpoint wins over the generic entity lookup.
      if (typeof(IEntity).IsAssignableFrom(rawType))
      {
        element.Type = ElementType.VirtualScroll;
        element.IsMultipleSelect = false;
        element.Required = variable.ForceSingleRequired;
        element.Endpoint = element.Endpoint ?? CreateEntityEndpoint(variable.TypeName);
        return element;
      }

      // Table elements keep only the name-based endpoint and get no entity fallback.
      if (_tableFields.Contains(v.Name))
      {
        element.Type = ElementType.Table;
        element.IsMultipleSelect = true;
        element.Required = !variable.NotRequired;
        element.Endpoint = element.Endpoint;
        return element;
      }

      // Last resort: entity collections. Anything else returns null and is dropped.
      if (TryConfigureCollection(element, rawType, variable))
        return element;

      return null;
    }

    private bool TryConfigureCollection(TemplateElement element, Type type, VariableDeclarationStatement variable)
    {
      // Only generic types qualify. The check below compares the open generic definition with
      // ICollection<>.
      if (!type.IsGenericType)
        return false;

      var typeDef = type.GetGenericTypeDefinition();
      // A type with two or more generic arguments makes SingleOrDefault throw
      // InvalidOperationException.
      var elType = type.GetGenericArguments().SingleOrDefault();

      if (!typeof(ICollection<>).IsAssignableFrom(typeDef) || !typeof(IEntity).IsAssignableFrom(elType))
        return false;

      element.Type = ElementType.VirtualScroll;
      element.IsMultipleSelect = true;
      element.Required = !variable.NotRequired;
      element.Endpoint = element.Endpoint ?? CreateEntityEndpoint(variable.TypeName);

      return true;
    }

    /// <summary>
    /// Variables that are not VariableDeclarationStatement get no attributes.
    /// </summary>
    private void ConfigureAttributes(TemplateElement element, VariableDeclarationStatement variable)
    {
      if (variable == null)
        return;

      // The StatementMode flags apply only to multi-select scroll elements; on other element types
      // they are ignored.
      if (element.Type == ElementType.VirtualScroll && element.IsMultipleSelect == true) //работа не со всеми элементами
      {
        if (variable.StatementMode.HasFlag(DeclarationStatementMode.SelectOthersWithSameName))
          EnsureAttributes(element).SelectOthersWithSameName = true;

        if (variable.StatementMode.HasFlag(DeclarationStatementMode.SelectDifferentVersionCourses))
          EnsureAttributes(element).SelectDifferentVersionCourses = true;
      }

      // FilterByPeriod applies to any element type, and null Functions counts as absent.
      if (variable.Functions?.Contains("FilterByPeriod") ?? false)
        EnsureAttributes(element).FilterByPeriod = true;
    }

    /// <summary>
    /// Creates Attributes only on first use, so elements with no flags keep Attributes null.
    /// </summary>
    private ElementAttributes EnsureAttributes(TemplateElement element)
    {
      return element.Attributes ?? (element.Attributes = new ElementAttributes());
    }

    /// <summary>
    /// Returns null for an unknown entity name. A collection type is reduced to its element type
    /// before the query.
    /// </summary>
    public static IEnumerable<LookupEntity> GetEntityEnumerable(string entityName)
    {
      var type = OrlStatementFactory.GetEntityType(entityName);
      if (type == null)
        return null;
      if (type.IsGenericType && typeof(ICollection<>).IsAssignableFrom(type.GetGenericTypeDefinition()))
      {
        type = type.GetGenericArguments().SingleOrDefault();
      }
      

      IQueryable query = Repository.Of(type);
      if (typeof (IPermanent).IsAssignableFrom(type))
        query = query.Where("IsActive");
      // The projection is lazy: name comes from ToString and id from Id, both as strings.
      return ToOrderedEnumerable(query).Select(e => new LookupEntity {name = e.ToString(), id = e.Id.ToString()});
    }

    /// <summary>
    /// Lookup row returned by GetEntityEnumerable, with both values carried as strings.
    /// </summary>
    public class LookupEntity
    {
      public string name { get; set; }
      public string id { get; set; }
    }
  }
}
