using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Common.Nodes;
using Calvanex.I18N;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ветка материала, созданного пользователем
    /// </summary>
    public abstract class UserMaterialBranch : MaterialBranch, ITicketOptions
    {
        /// <summary>Счетчик версий теста</summary>
        public virtual int GeneratedVersionsCount { get; set; }

        /// <summary>
        /// Признак того, что тест опубликован глобально.
        /// </summary>
        public virtual bool IsSharedGlobally { get; set; }

        /// <summary>
        /// Узел, создавший тест
        /// </summary>
        public virtual Node CreatorNode { get; set; }
        
        /// <summary>
        /// Тип теста
        /// </summary>
        public override MaterialType CatalogueType { get; set; }

        /// <summary>
        /// Ticket settings of the test; these ints default to zero until set.
        /// </summary>
        public virtual int TicketsAmount { get; set; }
        
        public virtual int QuestionsInTicket { get; set; }
        
        public virtual int AllowedMistakesCount { get; set; }
        
        /// <summary>
        /// Protected, so a branch is only created through a concrete subclass.
        /// </summary>
        protected UserMaterialBranch()
        {
        }
    }
}
