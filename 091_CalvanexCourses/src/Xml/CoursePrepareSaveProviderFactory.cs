/*
 * Supplies a catalogue area factory that, with versioned storage, expands each selected course
 * into one material per stored revision whose XML file exists. Each revision gets a copy of the
 * course element. In the copy, the number becomes the revision's code and the title is the one
 * read from the revision's own XML. All revisions keep the order of the original element.
 * Unselected elements and ones without a course number are skipped, and a course with no existing
 * revision is logged as an error.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Courses.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using log4net;
using JALNOTIX.Core.Logging;

namespace Calvanex.Courses.Xml {

  public class CoursePrepareSaveProviderFactory : CourseSaveProviderFactory {

    protected override CourseCatalogueAreaFactory CreateCatalogueAreaFactory(StorageInfo storageInfo) {
      var reader = new CatalogueValueReader("http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06");
      return new CoursePrepareCatalogueAreaFactory(reader, storageInfo);
    }
  }

  public class CoursePrepareCatalogueAreaFactory : CourseCatalogueAreaFactory {

    private StorageInfo _storageInfo;
    private static ILog _log = Log.CreateLogger("course-catalogue-prepare");

    public CoursePrepareCatalogueAreaFactory(CatalogueValueReader reader, StorageInfo storageInfo)
      : base(reader, storageInfo) {
      _storageInfo = storageInfo;
    }

    protected virtual string ParseCourseName(StorageCourseInfo revision) {
      // Takes the first text node directly inside the root's course-title elements in that
      // namespace; if there is none, InvalidDataException is thrown.
      var nameNode = XDocument.Load(revision.XmlPath).Root.Elements(XName.Get("curs", "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44")).Nodes().OfType<XText>().FirstOrDefault();
      if (nameNode == null) throw new System.IO.InvalidDataException("Course has no title");
      var name = nameNode.Value.TrimStart();
      // Strips a leading course code: with code X1, "X1. Safety" becomes ". Safety" and then
      // "Safety" after trimming spaces and dots.
      if(name.StartsWith(revision.Code)) {
        name = name.Substring(revision.Code.Length).Trim(new char[] { ' ', '.' });
      }
      return name;
    }

    protected override IEnumerable<CourseInfo> CreateMaterials(IEnumerable<XElement> elements, CourseArea parentArea, int activationNumber) {
      int order = 0;
      foreach (var e in elements) {
        // Incremented before the selection check, so skipped elements still advance the order.
        ++order;
        var isSelected = ValueReader.IsSelected(e);
        if (!isSelected) {
          continue;
        }
        if (!_storageInfo.Versioning) {
          var material = CreateMaterial(e, parentArea, order * OrderMultiplier, activationNumber);
          if (material != null) yield return material;
          continue;
        }

        var courseNumber = ValueReader.CourseNumber(e);
        if (courseNumber == null) {
          //this is not an error
          continue;
        }
        var revisions = _storageInfo.GetAllRevisions(courseNumber);
        bool anyRevisionExists = false;

        foreach (var rev in revisions.Where(r => File.Exists(r.XmlPath))) {
          anyRevisionExists = true;
          // Copied so that overwriting the number and name does not alter the source document or
          // the other revisions.
          var element = new XElement(e);
          var courseNumberElement = ValueReader.CourseNumberElement(element);
          courseNumberElement.Value = rev.Code;
          var courseNameElement = ValueReader.CourseNameElement(element);
          courseNameElement.Value = ParseCourseName(rev);
          var material = CreateMaterial(element, parentArea, order * OrderMultiplier, activationNumber);
          if (material != null) yield return material;
        }

        if (!anyRevisionExists) {
          _log.ErrorFormat("{0} wasn't found", courseNumber);
        }
      }
    }
  }
}
