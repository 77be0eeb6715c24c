/*
 * Builds the template values for a single employee's certificate from a protocol model. It reads
 * the commission chairman and the selected attempts from the repository and groups passed material
 * codes by area. It then fills one Results key per fixed area code, and adds protocol number, date
 * and company. When no attempts are found, the Employee and Results keys are still present, filled
 * with nulls, so the template always sees the same key set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data;

namespace Calvanex.Reporting.Protocols
{
  public class RtnCertificateModelTransformer : IModelTransformer
  {
    /// <summary>
    /// Drops the last dot-separated segment: "B.1.3" becomes "B.1". A code without a dot, such as
    /// "A", is returned unchanged.
    /// </summary>
    private string CourseCodeToAreaCode(string code)
    {
      var index = code.LastIndexOf('.');

      return index == -1
               ? code
               : code.Substring(0, index);
    }

    /// <summary>
    /// Stores one area's result string under a key without dots, so "B.1" is stored as "ResultsB1".
    /// </summary>
    private static void SetResults(OrlModel result, string code, IEnumerable<MetaResult> results)
    {
      var key = "Results" + code.Replace(".", "");
      // The Latin letters A, B, G and D are replaced with Cyrillic letters, because the Area
      // values compared here come from material area codes written that way. "B.1" therefore
      // matches an Area of "Б.1".
      var areaName = code.Replace('A', 'А').Replace('B', 'Б').Replace('G', 'Г').Replace('D', 'Д');
      // If no result has that area, FirstOrDefault stores null under the key.
      result.Values[key] = results.Where(r => r.Area == areaName).Select(r => r.Results).FirstOrDefault();
    }

    public OrlModel Transform(OrlModel model)
    {
      // Without a protocol model there is nothing to render, and null is returned.
      if (model.ProtocolModel == null) return null;

      var result = new OrlModel();

      // Takes the first chairman of the protocol's commission. With none, a chairman whose name
      // and position are both null is still stored.
      var committeeChairman = Repository.Of<Commissioner>().FirstOrDefault(c => c.Commission.Id == model.ProtocolModel.CommissionId && c.IsChairman);
      result.Values["Chairman"] = committeeChairman == null
        ? new MetaChairman(null, null)
        : new MetaChairman(committeeChairman.FullName, committeeChairman.Position);

      var attemptIds = model.ProtocolModel.Attempts;
      if (attemptIds!=null)
      {
        // Attempts are grouped by employee in memory, and only the first group is used. Attempts
        // belonging to any other employee are ignored.
        var userAttempts =
          Repository.Of<Attempt>().Where(a => attemptIds.Contains(a.Id)).AsEnumerable().GroupBy(a => a.Employee).FirstOrDefault();

        if (userAttempts != null)
        {
          result.Values["Employee"] = new MetaEmployee(userAttempts.Key.Name, userAttempts.Key.Surname, userAttempts.Key.GivenName, Convert.ToString(userAttempts.Key.Appointment), Convert.ToString(userAttempts.Key.Company));

          // Attempts are grouped by their area prefix, and the codes of the passed attempts are
          // joined with ", ". For attempts "Б.1.1" (passed) and "Б.1.2" (failed) the result is
          // "Б.1.1". An area with no passes gives an empty string, not null.
          List<MetaResult> results =
            userAttempts.Where(a => a.Material.AreaCode != null)
            .GroupBy(a => CourseCodeToAreaCode(a.Material.AreaCode))
            .Select(g => new MetaResult(g.Key, string.Join(", ", g.Where(a => a.Passed).Select(a => a.Material.AreaCode))))
            .ToList();

          // The set of areas is fixed here. Areas that are missing from the results still get a
          // key, holding null.
          SetResults(result, "A", results);
          SetResults(result, "B.1", results);
          SetResults(result, "B.2", results);
          SetResults(result, "B.3", results);
          SetResults(result, "B.4", results);
          SetResults(result, "B.5", results);
          SetResults(result, "B.6", results);
          SetResults(result, "B.7", results);
          SetResults(result, "B.8", results);
          SetResults(result, "B.9", results);
          SetResults(result, "B.10", results);
          SetResults(result, "B.11", results);
          SetResults(result, "B.12", results);
          SetResults(result, "G.1", results);
          SetResults(result, "G.2", results);
          SetResults(result, "G.3", results);
          SetResults(result, "D", results);
        }
      }

      // This runs only when no attempt group was found, so SetResults never ran and Add cannot
      // collide with the Results keys. The key list must match the codes passed to SetResults
      // above.
      if (!result.Values.ContainsKey("Employee"))
      {
        result.Values["Employee"] = new MetaEmployee(null, null, null, null, null);
        result.Values.Add("ResultsA", null);
        result.Values.Add("ResultsB1", null);
        result.Values.Add("ResultsB2", null);
        result.Values.Add("ResultsB3", null);
        result.Values.Add("ResultsB4", null);
        result.Values.Add("ResultsB5", null);
        result.Values.Add("ResultsB6", null);
        result.Values.Add("ResultsB7", null);
        result.Values.Add("ResultsB8", null);
        result.Values.Add("ResultsB9", null);
        result.Values.Add("ResultsB10", null);
        result.Values.Add("ResultsB11", null);
        result.Values.Add("ResultsB12", null);
        result.Values.Add("ResultsG1", null);
        result.Values.Add("ResultsG2", null);
        result.Values.Add("ResultsG3", null);
        result.Values.Add("ResultsD", null);
      }

      result.Values["Number"] = model.ProtocolModel.Number;
      result.Values["Date"] = model.ProtocolModel.Date;
      result.Values["Company"] = model.ProtocolModel.Company;
      
      return result;
    }

    /// <summary>
    /// Holds the employee's fields for the template. Position and company come from converting
    /// Appointment and Company to strings.
    /// </summary>
    public class MetaEmployee
    {
      public MetaEmployee(string name, string surname, string givenName, string position, string company)
      {
        Name = name;
        Surname = surname;
        GivenName = givenName;
        Position = position;
        Company = company;
      }

      public string Name { get; private set; }

      public string Surname { get; private set; }

      public string GivenName { get; private set; }

      public string Position { get; private set; }

      public string Company { get; private set; }
    }

    /// <summary>
    /// Pairs an area code with the comma-joined codes of the materials passed in that area.
    /// </summary>
    public class MetaResult
    {
      public MetaResult(string area, string results)
      {
        Area = area;
        Results = results;
      }

      public string Area { get; private set; }

      public string Results { get; private set; }
    }

    public class MetaChairman
    {
      public MetaChairman(string fullName, string position)
      {
        FullName = fullName;
        Position = position;
      }

      public string FullName { get; private set; }

      public string Position { get; private set; }
    }
  }
}
