/*
 * Decides whether incoming course and normative packages may enter the learning catalogue, then
 * writes them into the repositories and the catalogue node tree. TryUpdateCourse and
 * TryUpdateNormative wrap internal methods that load a package from the update folder with the
 * context's loader and check IsUpdateAllowed. They then compare the package with active official
 * materials that have the same MaterialId, save new or changed entities, and attach them to a
 * branch built by AddBranch. Replace rebuilds the whole node tree of one catalogue type and
 * re-creates official courses under the new nodes. All shared state travels in
 * CatalogueUpdateContext, including the AffectedFiles and ReplacedFiles records; the class itself
 * holds only a logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using System.IO;
using Calvanex.Domain.LearningCenter.Caching;
using log4net;
using JALNOTIX.Core.Data;
using Calvanex.Domain.LearningCenter.DbCaching;
using Calvanex.Core;

namespace Calvanex.Domain.LearningCenter
{
public static class Catalogue
{
	/// <summary>
	/// Logger named "update-materials", created once by the static constructor and used by every
	/// method.
	/// </summary>
	internal static ILog _log;
	static Catalogue()
	{
		_log = JALNOTIX.Core.Logging.Log.CreateLogger("update-materials");
	}
	
	/// <summary>
	/// Returns true when the candidate should replace the stored course. Version decides first;
	/// timestamp and hash matter only when versions are equal. Example: stored version 3 against
	/// candidate 4 gives true, and against candidate 2 gives false, without looking at timestamps.
	/// </summary>
	public static bool CompareCourse(CourseInfo candidate, int oldVersion, DateTime oldTimestamp, string oldHash)
	{
		
		_log.InfoFormat("Making comparison for [{0}. {1}]", candidate.Code, candidate.Name);
		
		//newer version is not present => update
		if (oldVersion < candidate.Version)
		{
			_log.InfoFormat("Comparison OK. [{0}. {1}] is of newer version. {2} against {3}", 
				candidate.Code, candidate.Name, candidate.Version, oldVersion);
			return true;
		}
		
		//course is outdated
		if (oldVersion > candidate.Version)
		{
			_log.InfoFormat("Comparison failed. Version of [{0}. {1}] is incorrect. {2} against {3}", 
				candidate.Code, candidate.Name, candidate.Version, oldVersion);
			return false;
		}
		
		// Rebuilds the candidate timestamp at whole seconds, so 12:00:00.700 becomes 12:00:00
		// before it is compared with the untruncated oldTimestamp.
		var newTimestamp = new DateTime(
				candidate.Timestamp.Year,
				candidate.Timestamp.Month,
				candidate.Timestamp.Day,
				candidate.Timestamp.Hour,
				candidate.Timestamp.Minute,
				candidate.Timestamp.Second
			);
		
		string hash;
		
		if (candidate.Params.TryGetValue("hash", out hash))
		{
			_log.InfoFormat("[{0}. {1}] hashcode: {2}", candidate.Code, candidate.Name, hash);
			// When a "hash" parameter exists, the timestamp must be strictly newer and the hash
			// must be empty or differ from oldHash. A newer timestamp with the same hash gives
			// false.
			var comparison = (oldTimestamp < newTimestamp) && (string.IsNullOrEmpty(hash) || oldHash != hash);
			if (comparison)
			{
				_log.InfoFormat("Comparison OK. [{0}. {1}] hash and timestamp are OK. [{2}] & {3} against [{4}] & {5}", 
					candidate.Code, candidate.Name, hash, newTimestamp, oldHash, oldTimestamp);
			}
			else
			{
				_log.InfoFormat("Comparison failed. [{0}. {1}] hash or timestamp are incorrect. [{2}] & {3} against [{4}] & {5}", 
					candidate.Code, candidate.Name, hash, newTimestamp, oldHash, oldTimestamp);
			}
			return comparison;
		}
		else
		{
			_log.InfoFormat("[{0}. {1}] has no hashcode.", candidate.Code, candidate.Name);
			// Without a "hash" key, only a strictly newer timestamp counts.
			var comparison = (oldTimestamp < newTimestamp);
			if (comparison)
			{
				_log.InfoFormat("Comparison OK. [{0}. {1}] timestamp is OK. {2} against {3}", 
					candidate.Code, candidate.Name, newTimestamp, oldTimestamp);
			}
			else
			{
				_log.InfoFormat("Comparison failed. [{0}. {1}] timestamp is incorrect. {2} against {3}", 
					candidate.Code, candidate.Name, newTimestamp, oldTimestamp);
			}
			return comparison;
		}
	}
	
	/// <summary>
	/// Allows an update only for a non-null official course whose "activationNumber" parameter does
	/// not exceed the context's ActivationNumber. A missing or non-integer parameter counts as 0.
	/// Example: parameter "5" with context 3 is refused, while parameter "abc" is allowed whenever
	/// the context value is 0 or more.
	/// </summary>
	public static bool IsUpdateAllowed(ICourseFacade facade, CatalogueUpdateContext context)
	{
		if (facade == null || facade.CourseInfo.Source != CourseSource.Official)
		{
			_log.InfoFormat("Update disallowed. Course facade is null: {0}; Course facade source: {1}",
				facade == null,
				facade != null ? facade.CourseInfo.Source.ToString() : "-");
			return false;
		}

		int ans;
		
		string val;
		
		if (!facade.CourseInfo.Params.TryGetValue("activationNumber", out val) || !Int32.TryParse(val, out ans)) {
			ans = 0;
		}
			
		if (ans > context.ActivationNumber)
		{
			_log.InfoFormat("Update disallowed. Current activation number ({0}) less than course activation number ({1})",
				context.ActivationNumber,
				ans);
			return false;
		}
		_log.InfoFormat("Update allowed. Course: {0}",facade.FileName);
		return true;
	}

	/// <summary>
	/// Same rules as the course overload, applied to the normative's info and parameters.
	/// </summary>
	public static bool IsUpdateAllowed(INormativeFacade facade, CatalogueUpdateContext context)
	{
		if (facade == null || facade.NormativeInfo.Source != CourseSource.Official)
		{
			_log.InfoFormat("Update disallowed. Normative facade is null: {0}; Normative facade source: {1}",
				facade == null,
				facade != null ? facade.NormativeInfo.Source.ToString() : "-");
			return false;
		}
		
		int ans;
		
		string val;
		
		if (!facade.NormativeInfo.Params.TryGetValue("activationNumber", out val) || !Int32.TryParse(val, out ans))
		{
			ans = 0;
		}
		if (ans > context.ActivationNumber)
		{
			_log.InfoFormat("Update disallowed. Current activation number ({0}) less than normative activation number ({1})",
				context.ActivationNumber,
				ans);
			return false;
		}
		_log.InfoFormat("Update allowed. Normative: {0}",facade.FileName);
		return true;
	}

	/// <summary>
	/// Builds an unsaved Course from the package and one parent area. AreaCode and Order come from
	/// the area, Path is fileName as given, and Checksum stays null when there is no "hash"
	/// parameter.
	/// </summary>
	public static Course CreateCourse(ICourseFacade facade, string fileName, CourseAreaReference area)
	{
		string checksum; facade.CourseInfo.Params.TryGetValue("hash", out checksum);
		
		return new Course() 
		{
			Path = fileName,
			Timestamp = facade.CourseInfo.Timestamp,
			MaterialId = facade.CourseInfo.Id,
			Source = facade.CourseInfo.Source, 
			Version = facade.CourseInfo.Version, 
			Checksum = checksum, 
			Code = facade.CourseInfo.Code, 
			AreaCode = area.AreaCode, 
			Name = facade.CourseInfo.Name, 
			Order = area.Order, 
			TicketsCount = facade.Tickets.Count,
			HasScorms = facade.Scorms.Count > 0
		};
	}
	
	/// <summary>
	/// Path keeps only the file-name part of facade.FileName; ItemsCount counts the flattened item
	/// tree, not just the top-level items.
	/// </summary>
	public static Normative CreateNormative(INormativeFacade facade, CourseAreaReference area)
	{
		string checksum; facade.NormativeInfo.Params.TryGetValue("hash", out checksum);
		
		return new Normative() {
			Path = Path.GetFileName(facade.FileName),
			Timestamp = facade.NormativeInfo.Timestamp,
			MaterialId = facade.NormativeInfo.Id,
			Source = facade.NormativeInfo.Source, 
			Version = facade.NormativeInfo.Version, 
			Code = facade.NormativeInfo.Code, 
			AreaCode = area.AreaCode, 
			Name = facade.NormativeInfo.Name, 
			Checksum = checksum,
			QuestionsCount = facade.Questions.Count,
			ItemsCount = facade.Items.Flatten().Count,
			Order = area.Order
		};
	}

	#region Normative updating
	
	/// <summary>
	/// Loads a normative from the update folder and either inserts it or overwrites the single
	/// matching active official normative in place. It then files the normative under its first
	/// parent area and rebuilds its question cache rows.
	/// </summary>
	private static bool TryUpdateNormativeInternal(string fileName, CatalogueUpdateContext updateContext)
	{
		var useFolder = Path.Combine(PlatformPaths.Default.Root, "normatives");
		
		if (!Directory.Exists(useFolder))
			Directory.CreateDirectory(useFolder);
		
		// Source is read from "update" under the platform root; the target defaults to the same
		// file name in "normatives".
		var normativePath = Path.Combine(PlatformPaths.Default.Root, "update", fileName);
		
		var unifiedFileName = Path.Combine(useFolder, fileName);
		
		_log.InfoFormat("Trying to update normative {0} => {1}...", normativePath, unifiedFileName);
		
		using (var facade = updateContext.NormativeLoader.Load(normativePath))
		{
			if (!IsUpdateAllowed(facade, updateContext))
			{
				_log.InfoFormat("Failed! {0} was disallowed. Update interrupted.", normativePath);
				return false;
			}
			
			Guid guid = facade.NormativeInfo.Id;
			
			// Only the first active official normative with this MaterialId is considered; any
			// others are left untouched.
			var existingNormative = (from material in updateContext.NormativeRepository
				where
					material.IsActive &&
						(int)material.Source == (int)CourseSource.Official && 
						material.MaterialId ==  guid
						select material).FirstOrDefault ();
			
			// Only the first parent area is used. First throws when there is none, which the
			// public wrapper turns into false.
			CourseAreaReference parentAreaRef = facade.NormativeInfo.ParentAreas.First();
			
			// Built even when a normative already exists, so its fields can be copied onto the
			// existing entity below.
			var matAdd = CreateNormative (facade, parentAreaRef);
			
			if (existingNormative != null) 
			{
				// Requires a strictly newer timestamp; version is not compared for normatives.
				if (existingNormative.Timestamp >= facade.NormativeInfo.Timestamp) 
				{
					_log.InfoFormat ("Failed! Incorrect timestamp. Existant/attempted : {0}/{1}. Update interrupted.", existingNormative.Timestamp, facade.NormativeInfo.Timestamp);
					return false;
				}

				NormativeCache.Blame(existingNormative.Id);
				
				// Captured before Version is overwritten below, because the cache cleanup needs
				// the old version.
				var oldVersion = existingNormative.Version;
				
				// Detaches the normative from its current category before Category is nulled;
				// AddMaterial reattaches it further down. The entity keeps its Id and stored Path.
				existingNormative.Category.RemoveMaterial(existingNormative);
				
				existingNormative.AreaCode = matAdd.AreaCode;
				existingNormative.Category = null;
				existingNormative.Checksum = matAdd.Checksum;
				existingNormative.Code = matAdd.Code;
				existingNormative.IsActive = true;
				existingNormative.ItemsCount = matAdd.ItemsCount;
				existingNormative.QuestionsCount = matAdd.QuestionsCount;
				existingNormative.MaterialId = matAdd.MaterialId;
				existingNormative.Name = matAdd.Name;
				existingNormative.Order = matAdd.Order;
				existingNormative.Source = matAdd.Source;
				existingNormative.Timestamp = matAdd.Timestamp;
				existingNormative.Version = matAdd.Version;
				
				// The target becomes the existing normative's stored Path, so the new file takes
				// the old file's place instead of the incoming name.
				unifiedFileName = Path.Combine(PlatformPaths.Default.Root, "normatives", existingNormative.Path);
				
				matAdd = existingNormative;

				// Removes cache rows for the old version, keyed by MaterialId and oldVersion; rows
				// for the new version are saved afterwards.
				updateContext.Session.CreateSQLQuery(@"DELETE FROM Calvanex_Domain__Calvanex_Domain_LearningCenter_DbCaching_NormativeQuestionCacheEntry 
							WHERE NormativeId = :id AND NormativeVersion = :version;")
					.SetParameter("id", existingNormative.MaterialId)
					.SetParameter("version", oldVersion)
					.UniqueResult();
			}

			// Saves either the new entity or the updated existing one, since matAdd was reassigned
			// above.
			updateContext.NormativeRepository.Save(matAdd);
			
			var targetCategory = AddBranch(CourseType.Normative, parentAreaRef.Area, updateContext.CatalogueNodeRepository);
			targetCategory.AddMaterial(matAdd);

			// Writes one cache entry for each question and document-item pair; a question with no
			// document items produces none.
			foreach (NormativeQuestion question in facade.Questions)
			{
				foreach (NormativeDocumentItem item in question.DocumentItems)
				{
					updateContext.NormativeQuestionCacheRepository.Save(new NormativeQuestionCacheEntry()
					{
						NormativeId = facade.NormativeInfo.Id,
						NormativeVersion = facade.NormativeInfo.Version,
						QuestionId = question.Id,
						ParentItemId = item.Id
					});
				}
			}
		}
		// Recorded only after the whole update succeeded: the update-folder source paired with its
		// target in the normatives folder.
		updateContext.AffectedFiles.Add(normativePath, unifiedFileName);
		_log.InfoFormat("Completed! Update {0} successfull.", normativePath);
		return true;
	}

	/// <summary>
	/// Catches any exception, logs it at Debug level and returns false. Repository changes saved
	/// before the exception are not undone here.
	/// </summary>
	public static bool TryUpdateNormative(string fileName, CatalogueUpdateContext updateContext)
	{
		try
		{
			return TryUpdateNormativeInternal(fileName, updateContext);
		}
		catch(Exception exc)
		{
			_log.DebugFormat("Update interrupted due to exception:\n{0}", exc);
			return false;
		}
	}
	#endregion
	
	#region Course updating
	
	public static bool TryUpdateCourse(string fileName, CatalogueUpdateContext updateContext)
	{
		try
		{
			return TryUpdateCourseInternal(fileName, updateContext);
		}
		catch(Exception exc)
		{
			_log.DebugFormat("Update interrupted due to exception:\n{0}", exc);
			return false;
		}
	}
	
	/// <summary>
	/// Moves a replaced course's dependents onto its replacement by adding every old profile to the
	/// new course and re-pointing test templates whose Material has the old Id. The old course's
	/// own profile list is not changed here.
	/// </summary>
	private static void ReplaceCourseReferencedEntities(CatalogueUpdateContext updateContext, Course old, Course replacement)
	{
		foreach(var profile in old.Profiles)
		{
			replacement.Profiles.Add(profile);
		}
		//we have to replace material ids in templates	
		int materialId = old.Id;
		var templates = updateContext.TestTemplatePercentRepository.Where(p => p.Material.Id == materialId);
		foreach(var template in templates)
		{
			template.Material = replacement;
		}
	}
	
	/// <summary>
	/// Loads a course from the update folder, rejects it if any active official course with the
	/// same MaterialId is not older or has the same checksum, and then creates one Course per
	/// parent area. The first one created takes over and deletes the old entries.
	/// </summary>
	private static bool TryUpdateCourseInternal(string fileName, CatalogueUpdateContext updateContext)
	{
		var useFolder = Path.Combine(CalvanexPaths.Default.Courses);
		
		if (!Directory.Exists(useFolder))
			Directory.CreateDirectory(useFolder);
		
		var coursePath = Path.Combine(CalvanexPaths.Default.PlatformPaths.Update, fileName);
		
		var unifiedFileName = Path.Combine(useFolder, fileName);
		
		//pick a free file name if the file already exists
		int suffix = 0;
		// Picks an unused target name. Example: if "abc.ecp" exists, the loop tries "abc1.ecp",
		// then "abc2.ecp". A numbered name always gets the ".ecp" extension.
		while (File.Exists(unifiedFileName))
		{
			suffix++;
			unifiedFileName = Path.Combine(useFolder, Path.GetFileNameWithoutExtension(fileName) + suffix.ToString() + ".ecp");
		}
		// fileName is reassigned so each Course.Path stores the name actually chosen.
		fileName = Path.GetFileName(unifiedFileName);
		
		_log.InfoFormat("Trying to update course {0} => {1}...", coursePath, unifiedFileName);
		
		using (var facade = updateContext.CourseLoader.Load(coursePath))
		{
			if (!IsUpdateAllowed(facade, updateContext))
			{
				_log.InfoFormat("Failed! {0} was disallowed. Update interrupted.", coursePath);
				return false;
			}
			
			Guid guid = facade.CourseInfo.Id;
			
			// Collects all matches rather than one, since a course may have one entry per parent
			// area.
			var existingCourses = (from material in updateContext.CourseRepository
				where
					material.IsActive &&
						(int)material.Source == (int)CourseSource.Official && 
						material.MaterialId ==  guid
						select material).ToList();
			
			string checksum;
			
			bool replacementIsNotFirst = false;
			
			foreach(Course course in existingCourses)
			{
				// Refuses only when the stored course is at least as new in both version and
				// timestamp. Stored v2 at t10 against incoming v2 at t11 passes, and so does
				// incoming v3 at t9.
				if (course.Version >= facade.CourseInfo.Version && course.Timestamp >= facade.CourseInfo.Timestamp)
				{
					_log.InfoFormat("Failed! Incorrect version or timestamp. Existant/attempted version [timestamp]: {0}[{1}]/{2}[{3}]. Update interrupted.", 
						course.Version, course.Timestamp.Ticks, 
						facade.CourseInfo.Version, facade.CourseInfo.Timestamp);
					return false;
				}
				// A checksum is demanded only when an existing course is found; a first-time
				// course needs none.
				if (!facade.CourseInfo.Params.TryGetValue("hash", out checksum))
				{
					_log.Info("Failed! Attempted facade contains no checksum. Update interrupted.");
					return false;
				}
				// The same checksum refuses the update even when the version is newer.
				if (checksum == course.Checksum)
				{
					_log.InfoFormat("Failed! Incorrect checksum. No changes done. {0} against {1}. Update interrupted.", 
						checksum, course.Checksum);
					return false;
				}
				// Set only when at least one existing course is present, and every one of them
				// must have passed the checks, since any failure returns.
				replacementIsNotFirst = true;
			}
			
			
			// Each parent area gets its own Course entity, all pointing to the same file.
			foreach (CourseAreaReference parentAreaRef in facade.CourseInfo.ParentAreas)
			{
				_log.InfoFormat("Adding {0} to area [{1}] {2}", coursePath, parentAreaRef.AreaCode, parentAreaRef.Area.Name);
				
				Course course = CreateCourse(facade, fileName, parentAreaRef);
				
				updateContext.CourseRepository.Save(course);
				
				// Replacement runs only for the first area, because the flag is cleared below.
				// With areas A and B, the course for A takes over profiles and templates, and the
				// course for B gets none.
				if (replacementIsNotFirst)
				{
					foreach(var existingCourse in existingCourses)
					{
						ReplaceCourseReferencedEntities(updateContext, existingCourse, course);
						// Unlinks each old course from its profiles from both sides before
						// deleting it.
						foreach (var prof in existingCourse.Profiles.ToList())
						{
							foreach (var profileCourse in prof.Courses.Where(c => c.MaterialId == existingCourse.MaterialId).ToList())
								prof.Courses.Remove(profileCourse);
							existingCourse.Profiles.Remove(prof);
						}
						updateContext.CourseRepository.Delete(existingCourse);
					}
					// Records the distinct stored paths of replaced courses, combined with the
					// courses folder.
					foreach(var oldPath in existingCourses.Select(m => m.Path).Distinct())
					{
						var filePath = Path.Combine(useFolder, oldPath);
						updateContext.ReplacedFiles.Add(filePath);
					}
					replacementIsNotFirst = false;
					var replacedPaths = existingCourses.Select(m => m.Path).Distinct();
					foreach(var replacedPath in replacedPaths)
						updateContext.ReplacedFiles.Add(Path.Combine(useFolder, replacedPath));
				}
				//let's make sure this category exists
				var targetCategory = AddBranch(CourseType.Course, parentAreaRef.Area, updateContext.CatalogueNodeRepository);
				targetCategory.AddMaterial(course);
				
				// Gathers every Course created in this call, one per parent area.
				updateContext.CreatedCourses.Add(course);
			}
		}
		
		// Recorded once per package, not once per area.
		updateContext.AffectedFiles.Add(coursePath, unifiedFileName);
		_log.InfoFormat("Completed! Update {0} successfull.", coursePath);
		return true;
	}
	
	#endregion
	
	#region Catalogue branches
	
	/// <summary>
	/// Same as the overload below, using the default CatalogueNode repository.
	/// </summary>
	public static Entities.CatalogueNode AddBranch(CourseType type, CourseArea area)
	{
		return AddBranch(type, area, Repository.Of<CatalogueNode>());
	}

	/// <summary>
	/// Walks from the area up through its parents, creating missing nodes of this type and linking
	/// each child under its parent. It stops at the first node that already existed and returns the
	/// node for the starting area. Example: with C under B under A, where only B exists, it creates
	/// C, appends C to B and stops. If C already exists it returns C at once; a null area returns
	/// null.
	/// </summary>
	public static Entities.CatalogueNode AddBranch(CourseType type, CourseArea area, IRepository<Entities.CatalogueNode, int> catalogueRepository)
	{	
		Entities.CatalogueNode firstExistant = null;
		
		Entities.CatalogueNode last = null;
		
		Entities.CatalogueNode current;
		
		while (area != null)
		{
			current = catalogueRepository.FirstOrDefault(n => n.UniqueId == area.Id && (int)n.CourseType == (int)type);
			
			var isNew = current == null;
			
			if (isNew)
			{
				current = new Entities.CatalogueNode() 
				{
					UniqueId = area.Id,
					Name = area.Name,
					Order = area.Order,
					CourseType = type
				};
				catalogueRepository.Save(current);
			}
			
			//material branch declared
			if (firstExistant == null)
				firstExistant = current;
			
			//add element to the parent
			if (last != null)
				current.AppendChild(last);
			
			//branch exists
			if (!isNew && firstExistant != null)
			{
				// Stops after linking to a node that already existed, on the assumption that the
				// branch above it is already in place.
				break;
			}
			
			last = current;
			
			area = area.Parent;
		}
		
		return firstExistant;
	}
	
	#endregion
	
	#region Replacement
	/// <summary>
	/// Recursively creates and saves a fresh node for every area, depth first, appending each to
	/// its parent. It never looks for an existing node.
	/// </summary>
	private static void InstallCatalogue(CourseType type, IEnumerable<CourseAreaNode> nodes, Entities.CatalogueNode parent, CatalogueUpdateContext updateContext)
	{			
		foreach (CourseAreaNode node in nodes)
		{
			Entities.CatalogueNode current = new Entities.CatalogueNode() 
			{ 
				UniqueId = node.Id, 
				Name = node.Name, 
				Order = node.Order,
				CourseType = type
			};

			if (parent != null)
				parent.AppendChild(current);
			
			updateContext.CatalogueNodeRepository.Save(current);
			
			if (node.Areas != null)
				InstallCatalogue(type, node.Areas, current, updateContext);
		}
	}
	
	/// <summary>
	/// Rebuilds the node tree of the catalogue's type from the catalogue facade. It re-creates
	/// active official courses only where the catalogue lists them for a newly installed node, then
	/// deletes the old nodes and stores the catalogue timestamp.
	/// </summary>
	public static void Replace(ICatalogueFacade catalogue, CatalogueUpdateContext updateContext)
	{
		var config = Configuration.Config.Get<Configuration.BaseConfiguration>(updateContext.SessionManager);
		// A MinValue timestamp means no catalogue has been installed yet; otherwise only a
		// strictly newer catalogue proceeds.
		if (config.CatalogueTimeStamp != DateTime.MinValue && catalogue.TimeStamp <= config.CatalogueTimeStamp)
			return;
		
		//User catalogue nodes stay undeleted
		Guid[] userGuids = new[] {
			CourseArea.PersonalGeneratedExamArea.Id,
			CourseArea.PersonalKnowledgeArea.Id,
			CourseArea.PersonalUploadedExamArea.Id,
			CourseArea.PersonalNormativeArea.Id,
			CourseArea.PersonalNormativeDefaultExamArea.Id
		};
		// Snapshot of the old nodes of this type, excluding the personal areas, taken before the
		// new nodes are installed so that the snapshot holds old nodes only.
		var nodes = updateContext.CatalogueNodeRepository
			.Where(n => n.CourseType == catalogue.CatalogueType &&
			        !userGuids.Contains(n.UniqueId))
			.ToList();

		InstallCatalogue(catalogue.CatalogueType, catalogue.Areas, null, updateContext);
		
		// Inactive courses are matched here too; they are detached from their category below but
		// not deleted.
		var materials = updateContext.CourseRepository
			.Where(c => (int)c.Source == (int)CourseSource.Official && 
			       c.Category != null)
			.ToList();
		foreach (var material in materials)
		{
			if (material.Category != null)
				material.Category.RemoveMaterial(material);
			if (!material.IsActive)
				continue;
			// Every active official course is deleted; only those listed in MaterialMembership
			// come back as new entities.
			updateContext.CourseRepository.Delete(material);
			CourseAreaNodeReference[] refs;
			//factory does not contain data about this material. outdated or added by user
			if (!catalogue.MaterialMembership.TryGetValue(new UniqueObject(material.MaterialId, material.Version), out refs))
			{
				// With no membership entry for this MaterialId and Version, the course stays
				// deleted and is not re-created.
				continue;
			}
			foreach(var areaRef in refs)
			{
				// Finds a node with the referenced id that is not in the old snapshot. It is null
				// when only an old node carries that id.
				var cat = updateContext.CatalogueNodeRepository.FirstOrDefault(n => n.UniqueId == areaRef.CourseAreaNodeId && !nodes.Contains(n));
				//gather that this area of the material is user's, we just skip it
				if (cat == null)
				{
					continue;
				}

				Course course = new Course() 
				{ 
					Path = material.Path, 
					Timestamp = material.Timestamp, 
					MaterialId = material.MaterialId, 
					Source = material.Source, 
					Version = material.Version, 
					Code = material.Code, 
					AreaCode = material.AreaCode, 
					Name = material.Name, 
					Order = areaRef.Order,
					TicketsCount = material.TicketsCount,
					HasScorms = material.HasScorms
				};
				
				// Profiles and templates move to the new course before it is saved.
				ReplaceCourseReferencedEntities(updateContext, material, course);
				
				updateContext.CourseRepository.Save(course);
				cat.AddMaterial(course);
			}
		}
		
		foreach (var node in nodes)
		{
			// Materials are cleared before the node is deleted.
			node.Materials.Clear();
			updateContext.CatalogueNodeRepository.Delete(node);
		}
		
		// The stored timestamp is updated and persisted, so the same catalogue is skipped on a
		// later call.
		config.CatalogueTimeStamp = catalogue.TimeStamp;
		
		Configuration.Config.Set<Configuration.BaseConfiguration>(config, updateContext.SessionManager);
		
		// The catalogue file is recorded with a null target.
		updateContext.AffectedFiles.Add(catalogue.FileName, null);
	}
	
	#endregion
}
}
