/*
 * Wraps another IUserRepository and checks the caller's permissions through IPermissionChecker
 * before delegating each call. Permission "8" opens access to users on any node, while permission
 * "7" alone confines the caller to local users or users on the current node; without either, reads
 * and writes throw SecurityException. Writes are checked against the stored user as well as the
 * incoming one, and a missing stored user raises OptimisticLockingException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.Common;
using Calvanex.I18N.Core;
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
	public class PermissionInsuredUserRepository : IUserRepository
	{
		private NodeData _currentNode;
		private IUserRepository _userRepository;
		private IPermissionChecker _permissionChecker;

		public PermissionInsuredUserRepository(NodeData currentNode, IUserRepository userRepository, IPermissionChecker permissionChecker)
		{
			if (currentNode == null)
				throw new ArgumentNullException("currentNode");

			if (userRepository == null)
				throw new ArgumentNullException("userRepository");

			if (permissionChecker == null)
				throw new ArgumentNullException("permissionChecker");

			_currentNode = currentNode;
			_userRepository = userRepository;
			_permissionChecker = permissionChecker;
		}

		/// <summary>
		/// With "8" any user passes. Otherwise the target must not be global, the caller needs "7",
		/// the target must not itself hold "8", and it must sit on no node but the current one;
		/// each failure throws SecurityException. A user with no nodes passes the node check.
		/// </summary>
		protected virtual void EnsureCanManage(User user)
		{
			if (_permissionChecker.IsPermitted("8"))
				return;

			if (user.IsGlobal)
				throw new SecurityException("User isn't permitted to edit global users.");

			if (!_permissionChecker.IsPermitted("7"))
				throw new SecurityException("User isn't permitted to edit non global users.");

			if (user.HasPermission("8"))
				throw new SecurityException("User isn't permitted to grant permissions to edit global users.");

			if (user.Nodes.Any(n => n.Id != _currentNode.Id))
				throw new SecurityException("User isn't permitted to edit users on foreign nodes");
		}

		/// <summary>
		/// Requires "7" before loading. When localOnly is set and the caller lacks "8", a found
		/// user must be on the current node; a null result is returned as is.
		/// </summary>
		protected virtual User GetByEnsured(Func<IUserRepository, User> getUserFunc, bool localOnly)
		{
			if (getUserFunc == null)
				throw new ArgumentNullException("getUserFunc");

			if (!_permissionChecker.IsPermitted("7"))
				throw new SecurityException(Messages.SystemUsersAccessDenied);

			User user = getUserFunc(_userRepository);

			if (localOnly && !_permissionChecker.IsPermitted("8") && user != null
			&& !user.Nodes.Any(n => n.Id == _currentNode.Id))
				throw new SecurityException("User isn't permitted to access users on foreign nodes");

			return user;
		}

		public User GetByLogin(string login, bool localOnly)
		{
			return GetByEnsured(r => r.GetByLogin(login, localOnly), localOnly);
		}

		public IEnumerable<User> GetLocal()
		{
			if (!_permissionChecker.IsPermitted("7"))
				throw new SecurityException("User isn't permitted to access local users");

			return _userRepository.GetLocal();
		}

		public IEnumerable<User> GetCrossNode()
		{
			if (!_permissionChecker.IsPermitted("8"))
				throw new SecurityException("User isn't permitted to access cross-node users");

			return _userRepository.GetCrossNode();
		}

		public int Add(User user)
		{
			EnsureCanManage(user);
			return _userRepository.Add(user);
		}

		public User GetById(int id)
		{
			// Always passes localOnly as true, so callers without "8" only get users on the
			// current node.
			return GetByEnsured(r => r.GetById(id), true);
		}

		public IEnumerable<User> GetAll()
		{
			// Callers with only "7" get GetLocal instead of every user.
			if (_permissionChecker.IsPermitted("8"))
				return _userRepository.GetAll();

			if (_permissionChecker.IsPermitted("7"))
				return _userRepository.GetLocal();

			throw new SecurityException(Messages.SystemUsersAccessDenied);
		}

		public void DeleteGivenVersion(IOptimisticLocked<int, DateTime> entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");
			DeleteByIdAndVersion(entity.Id, entity.Timestamp);
		}

		public void DeleteByIdAndVersion(int id, DateTime version)
		{
			// Checks the stored user rather than anything the caller supplies; a missing row is
			// reported as an optimistic locking conflict.
			User user = _userRepository.GetById(id);
			if (user == null)
				throw new OptimisticLockingException();
			EnsureCanManage(user);
			_userRepository.DeleteByIdAndVersion(id, version);
		}

		public void UpdateGivenVersion(User user)
		{
			if (user == null)
				throw new ArgumentNullException("user");

			// Checking both the incoming and the stored user refuses edits that would move a user
			// into or out of the caller's scope.
			EnsureCanManage(user);
			User savedUser = _userRepository.GetById(user.Id);
			if (savedUser == null)
				throw new OptimisticLockingException();
			EnsureCanManage(savedUser);

			_userRepository.UpdateGivenVersion(user);
		}

		public IEnumerable<User> WhereRoles(IEnumerable<string> roles)
		{
			// Without "8" this falls to WhereRolesLocal, which needs "7".
			return _permissionChecker.IsPermitted("8") ? _userRepository.WhereRoles(roles) : WhereRolesLocal(roles);
		}

		public IEnumerable<User> WhereRolesLocal(IEnumerable<string> roles)
		{
			if (_permissionChecker.IsPermitted("7"))
				return _userRepository.WhereRolesLocal(roles);
			throw new SecurityException(Messages.SystemUsersAccessDenied);
		}
	}
}
