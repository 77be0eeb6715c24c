/*
 * Carries what the materials list page needs: the controller name, the material header kind,
 * whether deletion is offered, and the activity filter options. The controller name can be set
 * only through the constructor.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Materials
{
    public class MaterialsPageViewModel
    {
        public MaterialsPageViewModel(string controller, MaterialHeaderEnum material)
        {
            Controller = controller;
            Material = material;
        }
        public string Controller { get; private set; }
        public bool DeletationAvalible { get; set; }
        public MaterialHeaderEnum Material { get; set; }
        public IEnumerable<SelectListItem> ActivityList { get; set; }
    }
}
