/*
 * Base service that takes a unit-of-work factory and a repository factory at construction,
 * rejecting nulls, so derived services can use both without checking.
 */
namespace JALNOTIX.Core.ServiceStack.Service;

using System;

using JALNOTIX.Core.Data;

public class DataServiceBase : ServiceBase {

  private IUnitOfWorkFactory _unitOfWorkFactory;
  private IRepositoryFactory _repositoryFactory;

  public DataServiceBase(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) {
    if (unitOfWorkFactory == null) { throw new ArgumentNullException("unitOfWorkFactory"); }
    if (repositoryFactory == null) { throw new ArgumentNullException("repositoryFactory"); }

    _unitOfWorkFactory = unitOfWorkFactory;
    _repositoryFactory = repositoryFactory;
  }

  /// <summary>
  /// Returns the unit-of-work factory itself, not a unit of work, despite the property name.
  /// </summary>
  public IUnitOfWorkFactory UnitOfWork { get { return _unitOfWorkFactory; } }
  public IRepositoryFactory RepositoryFactory { get { return _repositoryFactory; } }

}
