/*
 * Carries the outcome of updating one catalogue item: a file name, a state, a message and, when
 * the four-argument constructor is used, the material's Guid.
 */
using System;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class CatalogueUpdateResult
    {
        /// <summary>
        /// Stays Guid.Empty when the parameterless or three-argument constructor is used.
        /// </summary>
        public Guid MaterialId { get; set; }

        public CatalogueUpdateResult()
        {
            
        }

        public CatalogueUpdateResult(string fileName, CatalogueUpdateItemState state, string message)
        {
            FileName = fileName;
            State = state;
            Message = message;
        }

        public CatalogueUpdateResult(string fileName, CatalogueUpdateItemState state, string message, Guid materialId)
            : this(fileName, state, message)
        {
            MaterialId = materialId;
        }

        public string FileName { get; set; }

        public CatalogueUpdateItemState State { get; set; }

        public string Message { get; set; }
    }
}
