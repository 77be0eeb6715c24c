/*
 * Exception with a fixed Russian message saying the document has no links to navigate to.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class DocumentPartException : Exception
    {
        public DocumentPartException() 
            : base ("Документ не содержит ссылок для перехода")
        {
        }
    }
}
