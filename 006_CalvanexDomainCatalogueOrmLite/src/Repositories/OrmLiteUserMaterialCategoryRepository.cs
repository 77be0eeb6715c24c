/*
 * Stores one node's user material categories in usermaterialcategories and keeps the matching
 * Branches rows in step. Every read is limited to the node passed to the constructor. Add and
 * Update write the category inside a transaction and store any uploaded icon under a new GUID file
 * name through the icon store. Deleting a category runs the base delete with the values from
 * MakeDeleteQuery and moves child categories to the top level. It also hands the category's
 * branches to the personal exam areas, removes its container branch and deletes its icon file.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using ServiceStack.OrmLite;
using Calvanex.Domain.Common;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using UserMaterialCategory = Calvanex.Domain.Catalogue.Entities.UserMaterialCategory;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteUserMaterialCategoryRepository :
        DirectoryAutoIncrementRepositoryBase<UserMaterialCategory, OrmLite.Schema.UserMaterialCategory>
    {
        private readonly ICustomIconsStore _imageService;
        private readonly NodeData _node;

        /// <summary>
        /// {0} is the category id. This removes the container branch that shows the category in the
        /// branch tree.
        /// </summary>
        private readonly string _deleteCategoryOnBranch =
            "DELETE FROM Branches b WHERE b.UserMaterialBranchCategoryId = {0} AND Type = 'ContainerBranch';";

        /// <summary>
        /// {0} is the UniqueId of the new parent branch and {1} the category id. Generated test
        /// branches are moved under that parent and lose their category link.
        /// </summary>
        private readonly string _updateTests =
            @"UPDATE Branches SET ParentId = (SELECT Id FROM Branches WHERE UniqueId = {0}), UserMaterialBranchCategoryId = NULL WHERE UserMaterialBranchCategoryId = {1} AND Type = 'GeneratedByUserMaterialBranch'";

        /// <summary>
        /// Same as the statement above, for course branches created with a category id.
        /// </summary>
        private readonly string _updateCourses =
            @"UPDATE Branches SET ParentId = (SELECT Id FROM Branches WHERE UniqueId = {0}), UserMaterialBranchCategoryId = NULL WHERE UserMaterialBranchCategoryId = {1} AND Type = 'CreatedByUserMaterialBranchWithCategoryId'";

        /// <summary>
        /// {0} is the new name and {1} the category id. It renames the container branch so it
        /// matches the category.
        /// </summary>
        private readonly string _updateCategoryNameOnBranch =
            "UPDATE Branches b SET Name={0} WHERE b.UserMaterialBranchCategoryId = {1} AND Type = 'ContainerBranch';";

        /// <summary>
        /// Every update also sets isActive back to true.
        /// </summary>
        private readonly string _updateCategory =
            "UPDATE usermaterialcategories SET name={0}, \"iconfilename\"={1}, parentId={2}, isActive=true WHERE id = {3};";

        /// <summary>
        /// {0} is the new parent and {1} the deleted category id. All children of that category are
        /// moved at once.
        /// </summary>
        private readonly string _updateParentCategory =
            "UPDATE usermaterialcategories SET parentId={0} WHERE parentId = {1};";

        /// <summary>
        /// Placeholders are {0} node id, {1} sort column, {2} direction, {3} offset and {4} page
        /// size. LIMIT takes {4} and OFFSET takes {3}, matching the argument order in
        /// BuildPagingQuery. Only active categories are listed.
        /// </summary>
        private readonly string _getPageDataQuery =
            "SELECT Id, Name, Iconfilename, ParentId FROM usermaterialcategories WHERE IsActive = true AND NodeId = '{0}' ORDER BY LOWER({1}) {2} LIMIT {4} OFFSET {3}";
  
        public OrmLiteUserMaterialCategoryRepository(IDbConnectionFactory connectionFactory, NodeData node, ICustomIconsStore imageService) :
            base(connectionFactory, node)
        {
            _node = node;
            _imageService = imageService;
        }

        #region Implementation of IEntityRepository<int,UserMaterialCategory>
        /// <summary>
        /// The page and the total count are read inside one transaction. TotalCount counts all
        /// active categories of the node, not just the rows on this page.
        /// </summary>
        public override EntitiesPage<UserMaterialCategory> GetSortedPage(int pageSize, int pageNumber, string sortBy, bool descending)
        {
            var query = BuildPagingQuery(sortBy, !descending, pageSize, pageNumber);

            using (var db = ConnectionFactory.OpenDbConnection())
            using (db.OpenTransaction())
            {
                var entities = db.SqlList<OrmLite.Schema.UserMaterialCategory>(query, new { nodeId = _node.Id }).Select(p => MapEntity(p)).ToList(); ;
                var totalCount = db.SqlScalar<int>(_getTotalActiveCategoriesCount, new { nodeId = _node.Id });
                return new EntitiesPage<UserMaterialCategory>
                {
                    Entities = entities,
                    TotalCount = totalCount
                };
            }
        }

        /// <summary>
        /// A null entity throws ArgumentNullException, and a null Name fails at Trim. The icon is
        /// saved before Commit, so if saving throws, the transaction is disposed without committing
        /// and the insert is rolled back.
        /// </summary>
        public override int Add(UserMaterialCategory entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // With no uploaded file, the icon name given on the entity is stored as is.
            var dto = new OrmLite.Schema.UserMaterialCategory {Name = entity.Name.Trim(), IsActive = true, NodeId = _node.Id, IconFileName = entity.IconFileName, ParentId = entity.ParentId};
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var trns = db.OpenTransaction())
            {
                if (entity.IconFile != null)
                {
                    // The new name keeps the upload's extension: "logo.png" becomes "<new
                    // guid>.png".
                    var ex = Path.GetExtension(entity.IconFile.FileName);
                    dto.IconFileName = Guid.NewGuid() + ex;
                }

                InsertSchema(dto, db);
                if (entity.IconFile != null)
                {
                    _imageService.ResizeAndSave(entity.IconFile, dto.IconFileName, null);
                }

                trns.Commit();

                return dto.Id;
            }
        }

        protected override void DeleteById(IDbConnection db, int id)
        {
            // The icon name is read before the base delete, because the delete values clear it.
            var fileName = GetById(id).IconFileName;

            base.DeleteById(db, id);

            // Passing null as the parent makes the deleted category's children top-level
            // categories.
            db.ExecuteSql(_updateParentCategory.SqlFormat(null, id));

            // Tests are moved under the personal generated exam area and uploaded courses under
            // the personal uploaded exam area. This happens before the container branch is
            // deleted.
            db.ExecuteSql(_updateTests.SqlFormat(CourseArea.PersonalGeneratedExamArea.Id, id));
            db.ExecuteSql(_updateCourses.SqlFormat(CourseArea.PersonalUploadedExamArea.Id, id));

            db.ExecuteSql(_deleteCategoryOnBranch.SqlFormat(id));

            // The file is removed only after every statement has succeeded; if one throws, the
            // icon stays on disk.
            _imageService.Delete(fileName);
        }

        /// <summary>
        /// Values for the base delete: the row is marked inactive and its icon name is emptied.
        /// </summary>
        protected override object MakeDeleteQuery()
        {
            return new { isActive = false, iconFileName = string.Empty };
        }

        public override void Update(UserMaterialCategory entity)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var trns = db.OpenTransaction())
            {
                // Captured before a new upload replaces the name, so the store can be told which
                // file the new icon replaces.
                var oldFileName = entity.IconFileName;

                // The container branch is renamed in the same transaction as the category row.
                db.ExecuteSql(_updateCategoryNameOnBranch.SqlFormat(entity.Name.Trim(), entity.Id));

                if (entity.IconFile != null)
                    entity.IconFileName = string.Format("{0}{1}", Guid.NewGuid(), Path.GetExtension(entity.IconFile.FileName));

                var rowsUpdated = db.ExecuteSql(_updateCategory.SqlFormat(entity.Name.Trim(), entity.IconFileName, entity.ParentId, entity.Id));

                trns.Commit();

                // The icon is saved only after commit and only if a category row with this id was
                // updated. The previous name is passed as the file being replaced, or null when
                // the name did not change.
                if (entity.IconFile != null && rowsUpdated > 0)
                    _imageService.ResizeAndSave(entity.IconFile, entity.IconFileName, oldFileName == entity.IconFileName ? null : oldFileName);
            }
        }
        #endregion

        #region Overrides of AutoIncrementRepositoryBase<UserMaterialCategory,Schema.UserMaterialCategory>
        protected override UserMaterialCategory MapEntity(OrmLite.Schema.UserMaterialCategory dto)
        {
            // A null icon name is turned into an empty string.
            return new UserMaterialCategory
            {
                Id = dto.Id,
                Name = dto.Name,
                IconFileName = dto.IconFileName == null ? "" : dto.IconFileName,
                ParentId = dto.ParentId,
                IsActive = dto.IsActive
            };
        }

        protected override IEnumerable<OrmLite.Schema.UserMaterialCategory> SelectAll(IDbConnection db)
        {
            // Loads every category and filters by node in memory, inactive ones included.
            return db.Select<OrmLite.Schema.UserMaterialCategory>().Where(c => c.NodeId == _node.Id);
        }
        
        protected override OrmLite.Schema.UserMaterialCategory SelectById(IDbConnection db, int id)
        {
            // Returns null when the id does not exist or belongs to another node. The filter runs
            // in memory after all rows are loaded.
            return db.Select<OrmLite.Schema.UserMaterialCategory>().Where(p => p.NodeId == _node.Id && p.Id.Equals(id)).FirstOrDefault();
        }

        protected override string BuildPagingQuery(string sortBy, bool sortAsc, int pageSize, int pageNumber)
        {
            // Only Id or Name is accepted, in any letter case; anything else throws
            // ArgumentException.
            if (!string.Equals("Id", sortBy, StringComparison.OrdinalIgnoreCase) && !string.Equals("Name", sortBy, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid value of sortBy");
            }

            // Page numbers start at 1. For example, page 3 with size 20 gives offset 40, so the
            // query ends LIMIT 20 OFFSET 40.
            var offset = (pageNumber - 1) * pageSize;
            var order = sortAsc ? "ASC" : "DESC";
            return string.Format(_getPageDataQuery, _node.Id, sortBy, order, offset, pageSize);
        }

        protected virtual void InsertSchema(OrmLite.Schema.UserMaterialCategory schema, IDbConnection db)
        {
            // Only these columns are written, so the database assigns the Id.
            db.InsertOnly(schema, ev => ev.Insert(p => new { p.Name, p.IsActive, p.NodeId, p.IconFileName, p.ParentId })); // exclude auto-increment field
        }
        #endregion
    }
}
