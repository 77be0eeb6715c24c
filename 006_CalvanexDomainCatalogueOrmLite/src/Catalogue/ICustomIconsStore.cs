/*
 * Icon file storage: checks a file name's format, saves a resized posted upload given an id and
 * previous file name, and deletes by name.
 */
using System.Web;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface ICustomIconsStore
    {
        void ResizeAndSave(HttpPostedFileBase file, string id, string oldFileName);

        void Delete(string fileName);

        bool FormatIsCorrect(string fileName);
    }
}
