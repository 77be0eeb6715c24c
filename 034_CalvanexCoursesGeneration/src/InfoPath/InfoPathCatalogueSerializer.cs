/*
 * Turns catalogue course XML elements into material nodes under a parent branch. ParseCourses
 * reads each course's number, name and area through CatalogueValueReader.Default, gets an id from
 * GetMaterialVersion and appends a commercial-origin SimpleMaterialBranch. The two virtual hooks
 * default to an empty Guid with version 1 and the serializer's own MaterialType.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;

namespace Calvanex.Courses.Generation.InfoPath
{
    // The catalogue's origin (Calvanex.Courses names a package's CourseSource of its own).
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

	public class InfoPathCatalogueSerializer : InfoPathCatalogueSerializerBase
	{
		public InfoPathCatalogueSerializer( MaterialType materialType )
			: base( materialType )
		{
		}

		protected virtual UniqueObject GetMaterialVersion( string code )
		{
			return new UniqueObject( System.Guid.Empty, 1 );
		}

		public bool IgnoreUnselectedMaterials { get; set; }

		protected bool ShouldSkipUnselectedCourse( XElement course )
		{
			return IgnoreUnselectedMaterials && ( CatalogueValueReader.Default.IsSelected( course ) == false );
		}

		protected override void ParseCourses( IEnumerable<XElement> courses, ContainerBranch parent )
		{
			// Order counts only courses that are added, so skipped ones leave no gap: with an
			// OrderMultiplier of 10 the first three added materials get 10, 20 and 30.
			int order = 1;

			foreach( XElement course in courses )
			{
				if( !ShouldSkipUnselectedCourse( course ) )
				{
					string number = CatalogueValueReader.Default.CourseNumber( course );
					// A course missing a number, a name or a version is dropped without error,
					// while a null area is not checked.
					if( number != null )
					{
						string name = CatalogueValueReader.Default.CourseName( course );
						if( name != null )
						{
							string area = CatalogueValueReader.Default.AreaCode( course );
							var version = GetMaterialVersion( number );
							if( version != null )
							{
								var material = new SimpleMaterialBranch( null, parent )
								{
									UniqueId = version.Id,
									Code = number,
									Area = area,
									Name = name,
									Order = order++ * OrderMultiplier,
									CatalogueType = GetMaterialType( number ),
									
								};
                                material.Origin = CourseSource.Commercial;
								parent.SubNodes.Add( material );
							}
						}
					}
				}
			}
		}
		
		protected virtual MaterialType GetMaterialType(string code)
		{
			return MaterialType;
		}
	}
}
