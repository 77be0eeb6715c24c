/*
 * Maps a whole catalogue into a list of extended container branch models. The mapping is for one
 * employee, with an optional profile id and an MVC UrlHelper.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IContainerBranchDtoWithExtendedMaterialMapper
    {
        List<ContainerBranchDtoWithExtendedMaterial> MapMaterialsTreeToExtendedModel(
            WholeCatalogueDto dto, Guid employeeId, int? profileId, UrlHelper urlHelper);
    }
}
