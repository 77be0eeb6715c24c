/*
 * Stores a cached employee with an int key and keeps its company, placement and positions as
 * schema types. The base Company and Placement properties return the stored company and placement
 * objects.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedEmployeeSchema : CachedEmployee, IEntity<int>
    {
        public CachedEmployeeSchema()
        {
            PositionsListMapped = new List<CachedEmployeePositionSchema>();
        }

        public virtual int Id { get; set; }

        public virtual CachedCompanySchema CompanyMapped { get; set; }
        public virtual CachedPlacementSchema PlacementMapped { get; set; }

        public override CachedCompany Company => CompanyMapped;
        public override CachedPlacement Placement => PlacementMapped;

        /// <summary>
        /// Only this class and its subclasses can replace the list; other code adds to or removes
        /// from the list the constructor creates.
        /// </summary>
        public virtual IList<CachedEmployeePositionSchema> PositionsListMapped { get;  protected set; }
        #region IEntity


        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity
    }
}
