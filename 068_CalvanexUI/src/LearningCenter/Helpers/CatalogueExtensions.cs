/*
 * Builds catalogue tree view models for courses and normatives. For remote course lists it first
 * collects the newest installed version of each active commercial material, then keeps only
 * candidates that UpdateAllowed accepts, and hands them to a CatalogueTreeBuilder with no locking.
 * For local materials it builds the tree from active materials, with a locking policy chosen by
 * the caller's flag.
 */
namespace Calvanex.UI.LearningCenter.Helpers {
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using JALNOTIX.Core;
  using JALNOTIX.Core.Data;

  using Calvanex.Courses;
  using Calvanex.Domain.LearningCenter;
  using Calvanex.Domain.LearningCenter.Entities;

  public static class CatalogueExtensions {
    /// <summary>
    /// A missing or unparsable activationNumber counts as 0; a candidate above the current
    /// activation is hidden, one with no installed version is shown, and otherwise
    /// Catalogue.CompareCourse decides using the installed version, timestamp and checksum.
    /// </summary>
    private static bool UpdateAllowed(IDictionary<Guid, Tuple<int, DateTime, string>> current, Calvanex.Courses.CourseInfo candidate, int currentActivation) {
      int activation;
      string value;
      if (!candidate.Params.TryGetValue("activationNumber", out value) || !int.TryParse(value, out activation)) activation = 0;

      if (activation > currentActivation) {
        Catalogue._log.InfoFormat("[{0}. {1}] will be invisible due to incorrect activation number: {2} against {3}.", candidate.Code, candidate.Name, activation, currentActivation);
        return false;
      }

      Tuple<int, DateTime, string> installed;
      if (!current.TryGetValue(candidate.Id, out installed)) {
        Catalogue._log.InfoFormat("[{0}. {1}] will be visible. No previous version found", candidate.Code, candidate.Name);
        return true;
      }

      var allowed = Catalogue.CompareCourse(candidate, installed.Item1, installed.Item2, installed.Item3);
      if (allowed)
        Catalogue._log.InfoFormat("[{0}. {1}] will be visible by comparison.", candidate.Code, candidate.Name);
      else
        Catalogue._log.InfoFormat("[{0}. {1}] will be invisible comparison failed.", candidate.Code, candidate.Name);

      return allowed;
    }

    private static object TreeViewModel<TMaterial>(this IEnumerable<Tuple<string, Calvanex.Courses.CourseInfo>> courses) where TMaterial : Material {
      Catalogue._log.Info("Building update tree");

      var context = new CatalogueUpdateContext();
      var currentActivation = context.ActivationNumber;

      var materials = Repository.Of<TMaterial>()
        .Where(m => m.IsActive && m.Source == CourseSource.Commercial);
      // Grouping by MaterialId and keeping the highest Version gives one entry per material, so
      // ToDictionary cannot meet duplicate keys; versions 2 and 5 of one material leave only 5.
      var installedMaterials =
        materials.AsEnumerable()
          .GroupBy(m => m.MaterialId).Select(g => g.OrderByDescending(m => m.Version).First()).ToDictionary(
          k => k.MaterialId, 
          v => new Tuple<int, DateTime, string>(v.Version, v.Timestamp, v.Checksum));

      var builder = PContext.ExecutingModule.Kernel.Resolver.Resolve(() => new CatalogueTreeBuilder());
      // The Where is lazy, so UpdateAllowed and its logging run as the builder enumerates the
      // courses.
      return builder.Build(courses.Where(c => UpdateAllowed(installedMaterials, c.Item2, currentActivation)), installedMaterials, LockingPolicy.NoLocking);
    }

    public static object CourseTreeViewModel(this IEnumerable<Tuple<string, Calvanex.Courses.CourseInfo>> courses) {
      return TreeViewModel<Course>(courses);
    }

    public static object NormativeTreeViewModel(this IEnumerable<Tuple<string, Calvanex.Courses.CourseInfo>> courses) {
      return TreeViewModel<Normative>(courses);
    }

    public static object TreeViewModel(this IQueryable<Material> materials, bool lockedWithoutTickets) {
      // True locks courses without tickets; false locks only courses that have neither tickets nor
      // SCORM packages.
      var policy = lockedWithoutTickets ? LockingPolicy.NoTickets : LockingPolicy.NoTicketsAndScorms;
      var builder = PContext.ExecutingModule.Kernel.Resolver.Resolve(() => new CatalogueTreeBuilder());
      return builder.Build(materials.Where(m => m.IsActive), policy);
    }
  }
}
