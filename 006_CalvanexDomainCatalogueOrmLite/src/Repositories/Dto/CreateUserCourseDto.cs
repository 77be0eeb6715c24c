/*
 * Holds one stored version of a user course or training: its row Id, the MaterialId that every
 * version of the same material shares, the file name on disk, code, name, type and version number.
 */
using System;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class CreateUserCourseDto
    {
        public int Id { set; get; }

        public Guid MaterialId { set; get; }

        public string FileName { set; get; }

        public string ParamsJson { set; get; }

        public string Code { set; get; }

        public string Name { set; get; }
        
        public MaterialType MaterialType { set; get; }

        public Guid? UserCourseCreatorNodeId { get; set; }

        public int Version { get; set; }
    }
}
