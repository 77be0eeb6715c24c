/*
 * Creates the NHibernate ISessionFactory through one parameterless method.
 */
using NHibernate;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface ISessionFactoryFactory
    {
        ISessionFactory Create();
    }
}
