/*
 * Builds an employee's personal catalogue tree from the node's active materials, selected either
 * by a list of material ids or by readiness records that a profile-branches provider returns for
 * an employee or a profile. Every tree-building path ends in a private GetPersonalCourses
 * overload. It queries MaterialBranchDto rows for the node on one connection inside a transaction,
 * drops parent branches that duplicate others through RemoveDoubleBranches, and passes the rows
 * and that same connection to the tree builder with a locking and a showing policy. The readiness
 * path also copies exam state onto each row first and, when user tracking is enabled, study time
 * as well.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
	public class OrmLitePersonalCatalogueProvider : IPersonalCatalogueProvider
	{
		private readonly JALNOTIX.Core.NodeData _nodeData;
		private readonly IDbConnectionFactory _connectionFactory;
		private readonly ICatalogueTreeBuilder _treeBuilder;
		/// <summary>
		/// Supplies readiness records per employee or profile and the sync profile ids.
		/// </summary>
		private readonly IProfileBranchesProvider _selectedCoursesProvider;
		/// <summary>
		/// Created in the full constructor and used only by GetMappedPersonalCourses to flatten a
		/// built tree.
		/// </summary>
		private readonly CatalogueScrollingListBuilder _scrollingListBuilder;

		public OrmLitePersonalCatalogueProvider(JALNOTIX.Core.NodeData nodeData, IDbConnectionFactory connectionFactory,
			ICatalogueTreeBuilder treeBuilder, IProfileBranchesProvider selectedCoursesProvider)
		{
			if (nodeData == null)
			{
				throw new ArgumentNullException("nodeData");
			}
			if (connectionFactory == null)
			{
				throw new ArgumentNullException("connectionFactory");
			}
			if (treeBuilder == null)
			{
				throw new ArgumentNullException("treeBuilder");
			}
			if (selectedCoursesProvider == null)
			{
				throw new ArgumentNullException("selectedCoursesProvider");
			}
			_nodeData = nodeData;
			_connectionFactory = connectionFactory;
			_treeBuilder = treeBuilder;
			_selectedCoursesProvider = selectedCoursesProvider;
			// The scrolling builder has no dependencies, so it is created here rather than
			// injected.
			_scrollingListBuilder = new CatalogueScrollingListBuilder();
		}

		/// <summary>
		/// Sets only the node and the connection factory and leaves the tree builder, profile
		/// provider and scrolling builder unset. Of the public methods, only GetPersonalCoursesList
		/// and GetAllPersonalCoursesList use nothing beyond these two fields.
		/// </summary>
		public OrmLitePersonalCatalogueProvider(JALNOTIX.Core.NodeData nodeData, IDbConnectionFactory connectionFactory)
		{
			_nodeData = nodeData;
			_connectionFactory = connectionFactory;
		}

		public object GetPersonalExamCourses(Guid employeeId, bool onlyProfilesWithAllPassedPreparationAdditionalEvent)
		{
			// Exam view limited to branches up to today. Dependent and ready-for-exam items are
			// locked, and allowShowOnlyFinalTest is set to true.
			return GetPersonalCourses(employeeId, DateTime.Today,
				CatalogueLockingPolicy.LockDependentAndReadyForExamTest,
				CatalogueShowingPolicy.ShowInvisibleWithoutAddEducationType,
				onlyProfilesWithAllPassedPreparationAdditionalEvent, true);
		}

		public object GetPersonalPrepareCourses(Guid employeeId)
		{
			// A null toDate puts no date limit on the provider. Nothing is locked, everything is
			// shown, and allowShowOnlyFinalTest keeps its default of false.
			return GetPersonalCourses(employeeId, null, CatalogueLockingPolicy.NoLocking,
				CatalogueShowingPolicy.AllShowing, false);
		}

		public object GetPersonalExamCourses(int profileId, Guid employeeId, bool isPreliminaryScormExamPassed)
		{
			// Profile-scoped exam view that never asks the provider for preparation
			// additional-event info.
			return GetPersonalCourses(profileId, employeeId, CatalogueLockingPolicy.LockDependentAndReadyForExamTest,
				isPreliminaryScormExamPassed, false);
		}

		public object GetPersonalPrepareCourses(int profileId, Guid employeeId, bool isPreliminaryScormExamPassed,
			bool includePreparetionAdditionalEventsInfo)
		{
			return GetPersonalCourses(profileId, employeeId, CatalogueLockingPolicy.NoLocking, isPreliminaryScormExamPassed
				, includePreparetionAdditionalEventsInfo);
		}

		public object GetPersonalCourses(ICollection<Guid> guids)
		{
			return GetPersonalCourses(guids, CatalogueLockingPolicy.LockDependentAndReadyForExamTest);
		}

		public object GetPersonalSyncCourses()
		{
			// Uses the sync profile ids as material ids, with no locking.
			return GetPersonalCourses(_selectedCoursesProvider.GetSyncProfiles(), CatalogueLockingPolicy.NoLocking);
		}

		public IEnumerable<CourseTaskItem> GetPersonalCoursesList(params Guid[] ids)
		{
			using (var db = _connectionFactory.OpenDbConnection())
			{
				// The node id and the ids, expanded as an SQL IN list, fill the query's
				// parameters. The rows are loaded before the connection is disposed.
				return db.Select<CourseTaskItem>(CatalogueQueryParts.ActiveCourseTasksQuery, _nodeData.Id, new SqlInValues(ids));
			}
		}

		// без проверок актуальности
		public IEnumerable<CourseTaskItem> GetAllPersonalCoursesList(params Guid[] ids)
		{
			using (var db = _connectionFactory.OpenDbConnection())
			{
				return db.Select<CourseTaskItem>(CatalogueQueryParts.AllCourseTasksQuery, _nodeData.Id, new SqlInValues(ids));
			}
		}

		private object GetPersonalCourses(Guid employeeId, DateTime? toDate,
			CatalogueLockingPolicy lockingPolicy, CatalogueShowingPolicy showingPolicy, bool onlyProfilesWithAllPassedPreparationAdditionalEvent, bool allowShowOnlyFinalTest = false)
		{
			// The provider returns a tuple: Item1 is the readiness collection, Item2 is the
			// additional-event lock flag and Item3 is the total course count across profiles. All
			// three are passed on unchanged.
			var intermidatedResult = _selectedCoursesProvider.GetBranches(employeeId, null, toDate, onlyProfilesWithAllPassedPreparationAdditionalEvent, allowShowOnlyFinalTest);

			return GetPersonalCourses(intermidatedResult.Item1, employeeId, lockingPolicy, showingPolicy, intermidatedResult.Item2, intermidatedResult.Item3);
		}

		private object GetPersonalCourses(int profileId, Guid employeeId, CatalogueLockingPolicy lockingPolicy, bool isPreliminaryScormExamPassed, bool includePreparetionAdditionalEventsInfo)
		{
			// Unlike the employee path, this path has no date limit and no lock flag, so the
			// result's IsLocked stays false and its count stays 0.
			var res = _selectedCoursesProvider.GetBranchesWithUnifiedExamReadinessStatus(profileId, employeeId, includePreparetionAdditionalEventsInfo);
			// A passed preliminary SCORM exam overrides the provider's readiness, so every branch
			// becomes PreliminaryDone before the tree is built.
			if (isPreliminaryScormExamPassed)
			{
				foreach (var readiness in res.Where(e => e.ExamReadiness != ExamReadiness.PreliminaryDone))
				{
					readiness.ExamReadiness = ExamReadiness.PreliminaryDone;
				}
			}


			// The showing policy is fixed to AllShowing for every profile-based request.
			return GetPersonalCourses(res, employeeId, lockingPolicy, CatalogueShowingPolicy.AllShowing);
		}

		private object GetPersonalCourses(IEnumerable<Guid> guids, CatalogueLockingPolicy lockingPolicy)
		{
			using (var db = _connectionFactory.OpenDbConnection())
			using (db.OpenTransaction())
			{
				var selectedCourses = db.Select<MaterialBranchDto>(CatalogueQueryParts.PersonalCatalogueActiveMaterialsQueryByMaterialUniqueId, _nodeData.Id
					, new SqlInValues(guids));

				// Ids without an active row on this node produce no branch. The showing policy is
				// always AllShowing here.
				return _treeBuilder.Build(db, RemoveDoubleBranches(selectedCourses), lockingPolicy, CatalogueShowingPolicy.AllShowing);
			}
		}

		public IEnumerable<CatalogueScrollItem> GetMappedPersonalCourses(IEnumerable<Guid> guids)
		{
			using (var db = _connectionFactory.OpenDbConnection())
			using (db.OpenTransaction())
			{
				var selectedCourses = db.Select<MaterialBranchDto>(CatalogueQueryParts.PersonalCatalogueActiveMaterialsQueryByMaterialUniqueId, _nodeData.Id
					, new SqlInValues(guids));

				var wholecatalogue = _treeBuilder.Build(db, RemoveDoubleBranches(selectedCourses), CatalogueLockingPolicy.LockDependentAndReadyForExamTest, CatalogueShowingPolicy.AllShowing);

				// The full tree is built with exam locking and then flattened into scroll items
				// while the connection is still open.
				return _scrollingListBuilder.BuildScrollableList(wholecatalogue, true);
			}
		}

		private object GetPersonalCourses(ICollection<MaterialReadiness> materialReadinessCollection,
			Guid employeeId, CatalogueLockingPolicy lockingPolicy, CatalogueShowingPolicy showingPolicy, bool isLockedByAdditionalEvent = false, int totalProfilesCourseCount = 0)
		{
			var coursesStudyTimeDict = new Dictionary<Guid, TimeSpan>();

			// Study time is fetched only when tracking is enabled. Otherwise the dictionary stays
			// empty and no row gets a StudyTime.
			if (JALNOTIX.Core.Properties.Settings.Default.EnableUserTracking)
			{

				// One interval per material runs from its previous pass date to today. For a
				// material that was never passed, From is null.
				var materialIdWithInterval = materialReadinessCollection
					.Select(m => new MaterialWithInterval
					{
						MaterialId = m.MaterialId.ToString(),
						From = m.PreviousDatePassed?.ToString(),
						To = DateTime.Today.ToString()
					}).ToList();

				var _userActivityService = new DefaultUserActivityService();

				var userActivityRequest = new UserActivityCoursesStudyTimeRequest { Employeeid = employeeId.ToString(), MaterialsWithInterval = materialIdWithInterval };

				// ToDictionary throws if the service returns the same MaterialId twice.
				coursesStudyTimeDict = _userActivityService.FetchUserActivityByCourses(userActivityRequest).ToDictionary(e => e.MaterialId, e => e.SpentTime);
			}

			using (var db = _connectionFactory.OpenDbConnection())
			using (db.OpenTransaction())
			{
				var materials = db
					.Select<MaterialBranchDto>(CatalogueQueryParts.PersonalCatalogueActiveMaterialsQueryByMaterialUniqueId
						, _nodeData.Id
						, new SqlInValues(materialReadinessCollection.Select(t => t.MaterialId)))
					.Join(materialReadinessCollection, r => r.UniqueId, g => g.MaterialId, (dto, materialReadiness) =>
					{
						dto.ExamReadiness = materialReadiness.ExamReadiness;
						dto.IsActivationCodeRequired = materialReadiness.IsActivationCodeRequired;
						dto.PreparationReadinessPercent = materialReadiness.PreparationReadinessPercent;
						dto.ExamCanBePassedToday = materialReadiness.ExamCanBePassedToday;
						dto.PrepareIsAlwaysAvailable = materialReadiness.PrepareIsAlwaysAvailable;
						dto.ProfileIds = materialReadiness.ProfileIds;
						dto.IsUnscheduled = materialReadiness.IsUnscheduled;
						dto.ExamAvailabilityStatus = materialReadiness.ExamAvailabilityStatus;

						// Materials that the service did not report keep their default StudyTime.
						if (coursesStudyTimeDict.ContainsKey(materialReadiness.MaterialId))
						{
							dto.StudyTime = coursesStudyTimeDict[materialReadiness.MaterialId];
						}

						return dto;
					}).ToList();


				var result = _treeBuilder.Build(db, RemoveDoubleBranches(materials), lockingPolicy, showingPolicy);
				// These are set after the build, so the tree builder never sees them. They default
				// to false and 0 when the caller has no such data.
				result.IsLocked = isLockedByAdditionalEvent;
				result.TotalProfilesCourseCount = totalProfilesCourseCount;

				return result;
			}
		}

		/// <summary>
		/// Records, for one parent branch, its sorted full codes both as a ';'-joined string for
		/// exact comparison and as a list for subset checks. It also records whether every code
		/// prefix appears in the TreeCodes setting.
		/// </summary>
		class ParentIdMaterialCodes
		{
			public ParentIdMaterialCodes(int? parentId, ICollection<string> materialCodes, bool onlyCodesFromConfig)
			{
				ParentId = parentId;
				MaterialCodesString = string.Join(";", materialCodes);
				MaterialCodes = materialCodes;
				OnlyCodesFromConfig = onlyCodesFromConfig;
			}
			public int? ParentId { get; set; }
			public string MaterialCodesString { get; set; }
			public ICollection<string> MaterialCodes { get; set; }
			public bool OnlyCodesFromConfig { get; set; }
		}

		/// <summary>
		/// Returns only the rows whose parent survives a pairwise comparison of the parents' code
		/// sets. Parents compared here are those whose code prefixes include a TreeCodes entry. A
		/// recorded parent whose prefixes all come from TreeCodes removes any other parent with an
		/// identical code set, or removes itself if its codes are a subset of another parent's.
		/// </summary>
		private ICollection<MaterialBranchDto> RemoveDoubleBranches(ICollection<MaterialBranchDto> branches)
		{
			// The ids are sorted ascending, with null first, so the first parent in this order
			// wins ties between identical code sets.
			var parentIds = branches.Select(e => e.ParentId).Distinct().Select(e => e).OrderBy(e => e).ToList();
            var parentIdMaterialCodes = new List<ParentIdMaterialCodes>();
            var twoTrainingCodes = JALNOTIX.Core.Properties.Settings.Default.TreeCodes.Split(';');
            foreach (var parentId in parentIds)
            {
                // A prefix is the part of Code before the first '.', so "X.1" gives "X". A null
                // Code gives a null prefix.
                var materialCodesForParent = branches.Where(e => e.ParentId == parentId).Select(e => e.Code?.Split('.')[0]).ToList();
                var onlyCodesFrom = false;
                // Except yields distinct values. So this count also differs from the list count
                // when prefixes repeat, for example [A, A] gives 1 against 2, and such a parent is
                // recorded with the flag false.
                var codesFromNotIn = materialCodesForParent.Except(twoTrainingCodes).Count();

                if (codesFromNotIn != materialCodesForParent.Count)
				{
                    // A count of zero means every prefix is a TreeCodes entry, and only such
                    // parents can remove anything below.
                    if (codesFromNotIn == 0) {
                        onlyCodesFrom = true;
                    }
                    var materialCodes =
                            branches.Where(e => e.ParentId == parentId).Select(e => e.Code).Select(e => e).OrderBy(e => e).ToList();
                        parentIdMaterialCodes.Add(new ParentIdMaterialCodes(parentId, materialCodes, onlyCodesFrom));
                }
            }

			foreach (var item in parentIdMaterialCodes)
			{
				// A parent already removed by an earlier item no longer removes others.
				if (parentIds.Contains(item.ParentId))
				{
					foreach (var itemPer in parentIdMaterialCodes)
					{
						if (item.ParentId != itemPer.ParentId)
						{
							// Example: parents 1 and 2 both hold [X.1, X.2] with X in TreeCodes.
							// Item 1 removes parent 2, and item 2 is then skipped, so parent 1
							// stays.
							if (item.MaterialCodesString == itemPer.MaterialCodesString && item.OnlyCodesFromConfig)
							{
								parentIds.Remove(itemPer.ParentId);
							}
							else if (!item.MaterialCodes.Except(itemPer.MaterialCodes).Any() && item.OnlyCodesFromConfig)
							{
								parentIds.Remove(item.ParentId);
							}
						}
					}
				}
			}
			// Parents never recorded in the first loop always stay, and the original row order is
			// kept.
			return branches.Where(e => parentIds.Contains(e.ParentId)).ToList();
		}
	}
}
