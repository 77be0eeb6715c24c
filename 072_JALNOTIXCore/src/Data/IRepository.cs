using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data
{
    /// <summary>
    /// Untyped repository for code that knows the entity type only at run time; it can also be
    /// queried with LINQ.
    /// </summary>
    public interface IRepository 
        : IQueryable
    {
        /// <summary>
        /// Возвращает все сущности заданного типа
        /// </summary>
        /// <returns>сущности заданного типа</returns>
        IEnumerable<object> GetAll();

        /// <summary>
        /// Возвращает сущности заданного типа удовлетворяющие условию
        /// </summary>
        /// <param name="expr">условие выборки сущностей</param>
        /// <returns>Сущности заданного типа удовлетворяющие условию выражения</returns>
        IEnumerable<object> Get(Expression<Func<object, bool>> expr);

        /// <summary>
        /// Возвращает сущность заданного типа по ее идентификатору
        /// </summary>
        /// <param name="id">идентификатор сущности</param>
        /// <returns>Сущность заданного типа с указанным идентификатором</returns>
        /// <exception cref="System.ArgumentNullException">аргумент id равен Null</exception>
        /// <exception cref="NHibernate.HibernateException">При ошибках работы с БД</exception>
        object GetById(object id);

        /// <summary>
        /// Подгружает сущность заданного типа по ее идентификатору
        /// </summary>
        /// <param name="id">идентификатор сущности</param>
        /// <returns>Сущность заданного типа с указанным идентификатором</returns>
        /// <exception cref="System.ArgumentNullException">аргумент id равен Null</exception>
        /// <exception cref="NHibernate.HibernateException">При ошибках работы с БД</exception>
        object LoadById(object id);
        
        /// <summary>
        /// Удаление экземпляра сущности заданного типа из БД
        /// </summary>
        /// <param name="id">идентификатор сущности</param>
        /// <exception cref="System.ArgumentNullException">аргумент id равен Null</exception>
        void DeleteById(object id);

        /// <summary>
        /// Saves the entity, leaving the choice between insert and update to the implementation.
        /// </summary>
        void Save(object entity);

        /// <summary>
        /// forceSave asks the implementation to force the save instead of choosing on its own.
        /// </summary>
        void Save(object entity, bool forceSave);
        
        /// <summary>
        /// Удаление экземпляра сущности заданного типа из БД
        /// </summary>
        /// <param name="entity">сущность, которую необходимо удалить.
        /// невалидные сущности игнорируются</param>
        /// <exception cref="System.ArgumentNullException">аргумент entity равен Null</exception>
        void Delete(object entity);
    }
}
