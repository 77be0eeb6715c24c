using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Caching;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses
{
	public class EnpNormativeFacade : INormativeFacade, IDisposable
	{
		#region Instance fields

		private Lazy<CourseInfo> _normativeInfo;
		private Lazy<string> _hash;
		private ICoursePackageReader _reader;
		private CoursesCacheEntry _cacheEntry;

		#endregion

		#region .ctor

		public EnpNormativeFacade(ICoursePackageReader reader)
		{
			_reader = reader;

			NormativeDirectory = reader.OpenPartition(PackagePartitionType.Course);

			_normativeInfo = new Lazy<CourseInfo>(() => NormativeDirectory.GetFile("/.info").AsObject<CourseInfo>());
			_hash = new Lazy<string>(() => { string result; return NormativeInfo.Params.TryGetValue("hash", out result) ? result : null; });

			_cacheEntry = CoursesCache.Add(this);

			Questions = new CourseMemberProvider<INormativeFacade, NormativeQuestion, NormativeQuestionStub>(
					NormativeDirectory.GetDirectory("/questions"), this,
					_cacheEntry, NormativeInfo.Version, false);

			var root = NormativeDirectory.GetFile("/.heading").AsObject<DocumentHeadingStub>();
			var provider = new CourseMemberProvider<INormativeFacade, NormativeDocumentItem, DocumentItemStub>(
						NormativeDirectory.GetDirectory("/items"), this, 
						_cacheEntry, NormativeInfo.Version, false);

			Items = new TreeMemberProvider<NormativeDocumentItem>(provider, root.Headings);
		}

		#endregion

		#region Properties

		public PackageDirectory NormativeDirectory { get; private set; }

		public CourseInfo NormativeInfo { get { return _normativeInfo.Value; } }

		public ICourseMemberProvider<NormativeQuestion> Questions { get; private set; }

		public TreeMemberProvider<NormativeDocumentItem> Items { get; private set; }

		public string FileName { get { return _reader.FileName; } }
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_reader != null)
				_reader.Dispose();

			CoursesCache.Remove(_cacheEntry);
		}

		#endregion

		#region IUnique Members

		Guid IUnique.Id { get { return NormativeInfo.Id; } }

		int IUnique.Version { get { return NormativeInfo.Version; } }

		#endregion

		#region IHashedUnique Members

		string IHashedUnique.Hash { get { return _hash.Value; } }

		#endregion
	}

	/// <summary>
	/// Мембер-провайдер, который всегда возвращает пустые данные.
	/// </summary>
	public class EmptyMemberProvider<TMember> : ICourseMemberProvider<TMember>
	{
		#region ICourseMemberProvider<TMember> Members

		public TMember GetById(Guid guid)
		{
			return default(TMember);
		}

		public TMember GetAtIndex(int index)
		{
			return default(TMember);
		}

		public ICourseMemberProvider<TMember> Randomize(int seed)
		{
			return this;
		}

		#endregion

		#region ICollection<TMember> Members

		///<summary>
		/// Возвращает число элементов в коллекции.
		///</summary>
		///<returns>
		/// Число элементов, содержащихся в <see cref="T:System.Collections.Generic.ICollection`1"/>.
		///</returns>
		public int Count { get { return 0; } }

		/// <summary>
		/// Определяет, содержит ли коллекция конкретный идентификатор.
		/// </summary>
		/// <param name="guid">Искомый идентификатор.</param>
		/// <returns>
		/// true, если конкретный идентификатор обнаружен в <see cref="T:System.Collections.Generic.ICollection`1"/>; в противном случае - false.
		/// </returns>
		public virtual bool Contains(Guid guid)
		{
			return false;
		}

		#endregion

		#region IEnumerable<TMember> Members

		///<summary>
		///Возвращает перечислитель, осуществляющий перебор элементов в коллекции.
		///</summary>
		///<returns>
		///Объект <see cref="T:System.Collections.Generic.IEnumerator`1"/>, который может использоваться для перебора элементов в коллекции.
		///</returns>
		///<filterpriority>1</filterpriority>
		public IEnumerator<TMember> GetEnumerator()
		{
			return Enumerable.Empty<TMember>().GetEnumerator();
		} 

		#endregion

		#region IEnumerable Members

		///<summary>
		///Возвращает перечислитель, осуществляющий перебор элементов в коллекции.
		///</summary>
		///
		///<returns>
		///Объект <see cref="T:System.Collections.IEnumerator"/>, который может использоваться для перебора элементов в коллекции.
		///</returns>
		///
		///<filterpriority>2</filterpriority>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		} 
		#endregion
	}
}
