/*
 * Builds JSON answers for autocomplete-style lookups. Each protected helper takes a filter string,
 * often a separator-joined list of values already chosen on the page, and the services or
 * repositories that a derived controller passes in, then returns matching names or ids as a
 * JsonResult. Most helpers open a UnitOfWork scope and ask a prohibition or group-tree service
 * what the current user (HttpContext.User.Identity.Name) may see, then narrow the query by
 * substring, drop items already chosen, sort, and often cap the list at defaultLimitForLookup. The
 * JSON shapes differ between helpers (label/optionValue, label/value, name/id, plain strings), so
 * a caller must pick the helper whose shape its client script reads. Two private helpers are
 * shared: LookupStudyFlowIds feeds three study flow wrappers, and GetCombinedLabelAndName gives
 * nodes one text used for filtering, sorting and display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Ldap;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.I18N;
using Calvanex.Reporting;
using Calvanex.Reporting.Entities;
using Calvanex.Web.DataServices;
using Calvanex.Core.Web;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using ServiceStack;
using ReportType = Calvanex.Reporting.ReportType;
using Report = Calvanex.Reporting.Entities.Report;
using UserMaterialCategory = Calvanex.Domain.Catalogue.Entities.UserMaterialCategory;
using AccessLevel = Calvanex.Domain.Catalogue.Entities.AccessLevel;
using Node = Calvanex.Domain.Common.Nodes.Node;
using IProfileResultArchiveProvider = Calvanex.Domain.Exam.NHibernate.ProfileResults.IProfileResultArchiveProvider;
using System.Security;
using System.IO;
using JALNOTIX.Core.Extensions;
using Calvanex.Core;
using DomainStrings = Calvanex.I18N.Domain;
using CalvanexStrings = Calvanex.I18N.Calvanex;

namespace Calvanex.Web.Controllers.Base
{
    /// <summary>
    /// Base class for controllers that expose lookups. It holds no per-request state beyond the
    /// constant below. Every helper receives its data sources as arguments, so a derived action
    /// decides which repository or service backs a lookup, and overloads with the same name differ
    /// only in that source.
    /// </summary>
    public class LookupsController : PController
    {
        /// <summary>
        /// Maximum number of suggestions that the capped lookups return. Helpers that apply Take
        /// before Distinct can return fewer than this even when more rows match.
        /// </summary>
        private const int defaultLimitForLookup = 20;

        /// <summary>
        /// Suggests active companies whose name contains the filter, ignoring case. Companies
        /// already chosen (exact name match) and, when the user is restricted, companies outside
        /// the user's allowed ids are left out. Results are ordered by lower-cased name and cut to
        /// 20.
        /// </summary>
        protected ActionResult LookupCompany(string filter, string selectedItems, ISystemUserProhibitionService systemUserProhibitionService, ICompanyService companyService, bool returnWithInn = false)
        {
            // The unit-of-work scope surrounds the service and repository calls so that they share
            // one data session for the request.
            using (UnitOfWork.Create())
            {
                //список уже выбранных элементов для того, чтобы их не отображать в автоподсказке
                var companiesArray = new List<string>();
                // selectedItems uses "#**#" between names, and empty pieces are dropped. For
                // example, "Alpha#**#Beta#**#" becomes ["Alpha", "Beta"].
                if (!string.IsNullOrEmpty(selectedItems))
                    companiesArray = selectedItems.Split(new[] { "#**#" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                // An empty id set means no restriction: the Where below only checks membership
                // when the set has entries. A null service leaves it empty, so every active
                // company is eligible.
                ICollection<int> allowedCompanies = new int[] { };
                if (systemUserProhibitionService != null)
                {
                    // Ids of the companies this user may see, looked up by login name.
                    allowedCompanies = systemUserProhibitionService
                        .GetAllowedToSystemUserCompanies(HttpContext.User.Identity.Name);
                }


                // The exclusion of chosen companies compares names exactly and case-sensitively,
                // while the filter match ignores case.
                var companiesBeforeTunc = companyService.GetActiveCompanies()
                    .Where(e => e.Name.ToLower().Contains(filter.ToLower())
                                && (!allowedCompanies.Any() || allowedCompanies.Contains(e.Id))
                                && (!companiesArray.Any() || !companiesArray.Contains(e.Name))
                                )
                    .OrderBy(e => e.Name.ToLower());

                // With returnWithInn the client receives the company INN as optionValue; otherwise
                // optionValue repeats the name. The label is the name in both cases.
                if (returnWithInn)
                {
                    // The projection keeps only Name and INN before Take, so the cap of 20 applies
                    // after the case-insensitive ordering.
                    return Json(
                        companiesBeforeTunc
                            .Select(e => new
                            {
                                Name = e.Name,
                                INN = e.INN,
                            })
                            .Take(defaultLimitForLookup)
                            .Select(a => new
                            {
                                label = a.Name,
                                optionValue = a.INN,
                            }));
                }

                // Default shape: label and optionValue are both the company name.
                return Json(
                    companiesBeforeTunc
                        .Select(e => new
                        {
                            Name = e.Name,
                            INN = e.INN,
                        })
                        .Take(defaultLimitForLookup)
                        .Select(a => new
                        {
                            label = a.Name,
                            optionValue = a.Name,
                        }));
            }
        }

        /// <summary>
        /// Company lookup backed by the disconnected archive repository. The repository receives
        /// the filter together with the names of the companies the user may see, and this method
        /// only removes names already chosen.
        /// </summary>
        protected ActionResult LookupCompany(
            string filter,
            string selectedItems,
            ISystemUserProhibitionService systemUserProhibitionService,
            IDisconnectedArchiveLookupRepository disconnectedArchiveLookupRepository)
        {

            // Chosen names are joined with "#*#", a different separator from the other
            // LookupCompany overload. They are lower-cased so that the exclusion below ignores
            // case.
            var lowercasedAlreadyUsedNames = selectedItems
                .Split("#*#")
                .Select(c => c.ToLower());

            using (UnitOfWork.Create())
            {
                // Unlike the first overload, this one needs a non-null prohibition service and
                // passes allowed company names rather than ids.
                var allowedCompanies = systemUserProhibitionService.GetAllowedToSystemUserCompaniesNames(HttpContext.User.Identity.Name);

                // A name is dropped when its lower-cased form equals any lower-cased chosen name.
                // For example, "ACME" in the chosen list hides "Acme".
                var resualt = disconnectedArchiveLookupRepository
                    .LookupCompany(filter, allowedCompanies)
                    .Where(m => !lowercasedAlreadyUsedNames.Any() || !lowercasedAlreadyUsedNames.Contains(m.ToLower()));

                // label and optionValue both carry the plain company name.
                return Json(resualt.Select(e => new
                {
                    label = e,
                    optionValue = e
                }));
            }
        }

        /// <summary>
        /// Delegates matching and the 20-item cap to the prepare-result repository, then
        /// materialises the list inside the scope.
        /// </summary>
        protected ActionResult LookupCompanyName(
            string filter,
            IDisconnectedPrepareResultRepository disconnectedPrepareResultRepository)

        {
            using (UnitOfWork.Create())
            {
                return Json(disconnectedPrepareResultRepository.GetLimitedCompaniesName(filter, defaultLimitForLookup).ToList());
            }
        }

        /// <summary>
        /// Company names taken from briefing intro employees that have at least one result and
        /// whose company name contains the filter, ignoring case.
        /// </summary>
        protected ActionResult LookupCompanyName(
            string filter,
            IRepository<BriefingIntroEmployee, int> briefingIntroEmployeesRepository)
        {
            using (UnitOfWork.Create())
            {
                // Take runs before Distinct, so repeated names among the first 20 rows shrink the
                // answer. If 20 rows hold only 3 distinct companies, 3 names are returned.
                var resultsNames = briefingIntroEmployeesRepository.Where(r => r.Results.Any() && r.CompanyName.ToLower().Contains(filter.ToLower()))
                    .Select(r => r.CompanyName).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Reads cached company names through a filter object that carries the search text, the cap
        /// and the names the user is allowed to see. The cached repository applies these criteria.
        /// </summary>
        protected ActionResult LookupCachedCompanyName(
            string filter,
            ISystemUserProhibitionService systemUserProhibitionService,
            IReadOnlyDisconnectedEntityRepositoryWithParams<CachedCompanyName, CachedCompanyNamesFilter> cachedCompanyNamesRepository)
        {
            using (UnitOfWork.Create())
            {
                var allowedCompanies = systemUserProhibitionService.GetAllowedToSystemUserCompaniesNames(HttpContext.User.Identity.Name);

                // Distinct here works on the returned entity objects, so how duplicates collapse
                // depends on that type's equality.
                var resultsNames = cachedCompanyNamesRepository.GetAll(new CachedCompanyNamesFilter
                {
                    NameSearch = filter,
                    LimitForLookup = defaultLimitForLookup,
                    AllowedCompaniesNames = allowedCompanies
                }).Distinct();

                // label is the company name and value is its Id, so two companies with the same
                // name appear as separate entries.
                var serializedResults = resultsNames.Select(c => new { label = c.Name, value = c.Id });

                return Json(serializedResults);
            }
        }

        /// <summary>
        /// Same query as LookupCachedCompanyName, but it returns the name as both label and value
        /// so that the client gets unique names.
        /// </summary>
        protected ActionResult LookupCachedUniqueCompanyName(
            string filter,
            ISystemUserProhibitionService systemUserProhibitionService,
            IReadOnlyDisconnectedEntityRepositoryWithParams<CachedCompanyName, CachedCompanyNamesFilter> cachedCompanyNamesRepository)
        {
            using (UnitOfWork.Create())
            {
                var allowedCompanies = systemUserProhibitionService.GetAllowedToSystemUserCompaniesNames(HttpContext.User.Identity.Name);

                var resultsNames = cachedCompanyNamesRepository.GetAll(new CachedCompanyNamesFilter
                {
                    NameSearch = filter,
                    LimitForLookup = defaultLimitForLookup,
                    AllowedCompaniesNames = allowedCompanies
                });

                // Distinct on the anonymous type compares label and value by content, so companies
                // that share a name collapse into one suggestion.
                var serializedResults = resultsNames.Select(c => new { label = c.Name, value = c.Name }).Distinct();

                return Json(serializedResults);
            }
        }

        /// <summary>
        /// Returns cached companies for a grid-style client as { total, rows }. No lookup limit is
        /// passed, so every match allowed for the user is returned.
        /// </summary>
        protected ActionResult LookupCachedCompanies(
            string filter,
            ISystemUserProhibitionService systemUserProhibitionService,
            IReadOnlyDisconnectedEntityRepository<CachedCompanySchema> cachedCompaniesRepository)
        {
            using (UnitOfWork.Create())
            {
                var allowedCompanies = systemUserProhibitionService.GetAllowedToSystemUserCompaniesNames(HttpContext.User.Identity.Name);

                // The filter object sets only NameSearch and AllowedCompaniesNames. Any cap is
                // left to the repository's defaults.
                var results = cachedCompaniesRepository.GetAll(
                        new CachedCompanyNamesFilter
                        {
                            NameSearch = filter,
                            AllowedCompaniesNames = allowedCompanies
                        })
                    .Select(c => new
                    {
                        Name = c.Name,
                        Inn = c.INN,
                        Id = c.Id
                    });

                // total and rows each enumerate results. AllowGet lets the result answer GET
                // requests; under MVC's default, the helpers that omit it answer only non-GET
                // requests.
                return Json(new { total = results.Count(), rows = results }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Active placements whose name contains the filter, ignoring case, ordered by lower-cased
        /// name and cut to 20. label and optionValue both hold the name.
        /// </summary>
        protected ActionResult LookupPlacement(string filter, IPlacementService placementService)
        {
            using (UnitOfWork.Create())
            {
                var resultsNames =
                    placementService.GetActive()
                       .Where(c => c.Name.ToLower().Contains(filter.ToLower()))
                       .OrderBy(c => c.Name.ToLower())
                       .Select(c => c.Name)
                       .Take(defaultLimitForLookup)
                       .Select(a => new
                           {
                               label = a,
                               optionValue = a
                           });

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// The archive repository does all matching and shaping here. Its result is passed to Json
        /// unchanged.
        /// </summary>
        protected ActionResult LookupPlacementName(
            string filter,
            IDisconnectedArchiveLookupRepository disconnectedArchiveLookupRepository)
        {
            using (UnitOfWork.Create())
            {
                return Json(disconnectedArchiveLookupRepository.LookupPlacement(filter));
            }
        }

        /// <summary>
        /// Placement names from the prepare-result repository, capped at 20 and materialised inside
        /// the scope.
        /// </summary>
        protected ActionResult LookupPlacementName(
            string filter,
            IDisconnectedPrepareResultRepository disconnectedPrepareResultRepository)

        {
            using (UnitOfWork.Create())
            {
                return Json(disconnectedPrepareResultRepository.GetLimitedPlacementsName(filter, defaultLimitForLookup).ToList());
            }
        }

        /// <summary>
        /// Placement names from briefing intro employees with results. Take before Distinct can
        /// leave fewer than 20 unique names.
        /// </summary>
        protected ActionResult LookupPlacementName(
            string filter,
            IRepository<BriefingIntroEmployee, int> briefingIntroEmployeesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultsNames = briefingIntroEmployeesRepository.Where(r => r.Results.Any() && r.PlacementName.ToLower().Contains(filter.ToLower()))
                    .Select(r => r.PlacementName).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }
        /// <summary>
        /// Suggests LDAP filter keys of one authentication scheme whose key contains the filter,
        /// ignoring case.
        /// </summary>
        protected ActionResult LookupLdapFilter(int? schemeId, string filter, ILdapAuthSchemeRepository authSchemeRepository)
        {
            // Without a scheme id there is nothing to search. The null return produces an empty
            // response, since MVC treats a null ActionResult as empty.
            if (!schemeId.HasValue)
            {
                return null;
            }
            using (UnitOfWork.Create())
            {
                // Loads the scheme by id and reads its filters. The match, ordering and
                // label/value all use each filter's Key.
                var filters = authSchemeRepository.GetById(schemeId.Value).GetFilters();
                var result = filters
                    .Where(f => f.Key.ToLower().Contains(filter.ToLower()))
                    .OrderBy(f => f.Key.ToLower())
                    .Select(f => new { label = f.Key, value = f.Key });

                return Json(result);
            }
        }

        /// <summary>
        /// Profiles whose name contains the filter, ignoring case, minus names already chosen and,
        /// for restricted users, minus profiles outside the allowed ids. No cap is applied.
        /// </summary>
        protected ActionResult LookupProfile(string filter, string selectedItems, ISystemUserProhibitionService systemUserProhibitionService, IRepository<Profile, int> profileRepository, bool returnWithOptionValue = true)
        {
            using (UnitOfWork.Create())
            {
                //список уже выбранных элементов для того, чтобы их не отображать в автоподсказке
                var proilesArray = !string.IsNullOrEmpty(selectedItems) ? selectedItems.Split('#') : new string[0];

                // An empty set means no profile restriction. The service is optional, as in the
                // first LookupCompany overload.
                ICollection<int> allowedProfiles = new int[] { };
                if (systemUserProhibitionService != null)
                {
                    allowedProfiles = systemUserProhibitionService
                        .GetAllowedToSystemUserProfiles(HttpContext.User.Identity.Name);
                }

                // Filtering and ordering stay in the query. AsEnumerable moves the projection
                // below into memory.
                var result = profileRepository
                    .Where(p => p.Name.ToLower().Contains(filter.ToLower()) && (!proilesArray.Any() || !proilesArray.Contains(p.Name)) 
                        && (!allowedProfiles.Any() || allowedProfiles.Contains(p.Id)))
                    .OrderBy(p => p.Name.ToLower())
                    .AsEnumerable();

                // Callers that pass false get a bare array of names instead of label/optionValue
                // objects.
                if (returnWithOptionValue)
                {
                    return Json(result.Select(p => new
                    {
                        label = p.Name,
                        optionValue = p.Name
                    }));
                }
                return Json(result.Select(p => p.Name));
            }
        }

        /// <summary>
        /// Suggests tags drawn from profiles, capped at 20. A profile stores its tags as one string
        /// joined with "#**#", so the tags are split apart before matching.
        /// </summary>
        protected ActionResult LookupProfileTags(string filter, string selectedItems, IRepository<Profile, int> profileRepo, ISystemUserProhibitionService systemUserProhibitionService)
        {
            using (UnitOfWork.Create())
            {
                // The filter is trimmed and lower-cased once, because the in-memory match below
                // compares against lower-cased tags.
                filter = filter.Trim().ToLower();

                var tagsSeparator = "#**#";
                // Chosen tags use the same "#**#" separator and are trimmed so that they compare
                // equal to the trimmed tags in the Except step.
                var alreadyUsedTagNames = selectedItems.Split(StringSplitOptions.RemoveEmptyEntries, tagsSeparator).Select(e => e.Trim()).ToList();

                // Viewing the repository as IQueryable lets the optional profile-id restriction be
                // added as another Where before the tag query.
                var profileRepository = ((IQueryable<Profile>)profileRepo);

                ICollection<int> profileIds = new int[] { };
                if (systemUserProhibitionService != null)
                {
                    profileIds = systemUserProhibitionService.GetAllowedToSystemUserProfiles(HttpContext.User.Identity.Name);
                    // The restriction applies only when the user has a non-empty allowed set;
                    // otherwise tags from all profiles are considered.
                    if (profileIds.Any())
                    {
                        profileRepository = profileRepository
                            .Where(x => profileIds.Contains(x.Id));
                    }
                }


                // Distinct raw tag strings are fetched, then split, trimmed and filtered in
                // memory. For example, a stored value "Safety#**# Fire " yields "Safety" and
                // "Fire", and the filter "fi" keeps "Fire". Except removes chosen tags by exact,
                // case-sensitive match.
                var result = profileRepository.Select(e => e.Tags)
                    .Where(e => e != null&& e.Trim()!=string.Empty)
                    .Distinct()
                    .AsEnumerable()
                    .SelectMany(e => e.Split(new[] { tagsSeparator }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()).Where(c => c.ToLower().Contains(filter)))
                    .Distinct()
                    .Except(alreadyUsedTagNames)
                    .OrderBy(e => e.ToLower())
                    .Take(defaultLimitForLookup)
                    .Select(p => new { label = p, optionValue = p }).ToList();

                return Json(result);
            }
        }

        /// <summary>
        /// Profile names from the prepare-result repository, capped at 20 and materialised inside
        /// the scope.
        /// </summary>
        protected ActionResult LookupProflesName(
            string filter,
            IDisconnectedPrepareResultRepository disconnectedPrepareResultRepository)

        {
            using (UnitOfWork.Create())
            {
                return Json(disconnectedPrepareResultRepository.GetLimitedProfilesName(filter, defaultLimitForLookup).ToList());
            }
        }

        /// <summary>
        /// Study flow names containing the filter, excluding names already chosen (separated by
        /// ';'). For restricted users, only their allowed flows are searched.
        /// </summary>
        protected ActionResult LookupStudyFlowNames(string filter, string selectedItems, ISystemUserProhibitionService systemUserProhibitionService, IRepository<StudyFlow, Guid> studyFlowRepository)
        {
            using (UnitOfWork.Create())
            {
                // Here the prohibition service must not be null. A null or empty id set leaves
                // every study flow searchable.
                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(HttpContext.User.Identity.Name);
                var studyFlows = ((IQueryable<StudyFlow>)studyFlowRepository);
                if (userStudyFlowIds != null && userStudyFlowIds.Any())
                {
                    studyFlows = studyFlows
                        .Where(x => userStudyFlowIds.Contains(x.Id));
                }

                var studyFlowNamesArray = selectedItems.Split(';');
                // Unlike most lookups, neither the name nor the filter is lower-cased here. No cap
                // is applied, and the list is materialised before the scope ends.
                var result = studyFlows
                    .Where(e => e.Name.Contains(filter) && !studyFlowNamesArray.Contains(e.Name))
                    .OrderBy(e => e.Name.ToLower())
                    .ToList();
                return Json(result
                    .Select(e => new
                    {
                        label = e.Name,
                        optionValue = e.Name
                    }));
            }
        }


        /// <summary>
        /// Returns study flows as label = name and optionValue = Guid id.
        /// </summary>
        protected ActionResult LookupStudyFlowIdsWithOptionValue(string filter, string selectedItems, string splitSeparator, ISystemUserProhibitionService systemUserProhibitionService, IRepository<StudyFlow, Guid> studyFlowRepository)
        {
            // The shared helper has already run the query to a list inside its own unit of work,
            // so the projection below works on loaded objects.
            var result = LookupStudyFlowIds(
                filter, 
                selectedItems, 
                splitSeparator, 
                systemUserProhibitionService, 
                studyFlowRepository);
            return Json(result.Select(e => new {
                label = e.Name,
                optionValue = e.Id
            }));
        }

        /// <summary>
        /// Same study flows as the wrapper above, shaped as label/value for clients that read
        /// value.
        /// </summary>
        protected ActionResult LookupStudyFlowIdsWithValue(string filter, string selectedItems, string splitSeparator, ISystemUserProhibitionService systemUserProhibitionService, IRepository<StudyFlow, Guid> studyFlowRepository)
        {
            var result = LookupStudyFlowIds(
                filter, 
                selectedItems,
                splitSeparator, 
                systemUserProhibitionService, 
                studyFlowRepository);
            return Json(result.Select(e => new { label = e.Name, value = e.Id }));
        }

        /// <summary>
        /// Same study flows again, shaped as name/id with the id converted to a string.
        /// </summary>
        protected ActionResult LookupStudyFlowIdsWithId(
            string filter, 
            string selectedItems, 
            string splitSeparator, 
            ISystemUserProhibitionService systemUserProhibitionService, 
            IRepository<StudyFlow, Guid> studyFlowRepository)
        {
            var result = LookupStudyFlowIds(filter, selectedItems, splitSeparator, systemUserProhibitionService, studyFlowRepository);
            return Json(result.Select(s => new { name = s.Name, id = s.Id.ToString() }));
        }

        /// <summary>
        /// Shared query for the three study flow wrappers. It parses chosen ids, applies the user's
        /// study flow restriction, and returns flows whose name contains the filter, ordered by
        /// name, as a list materialised before the scope closes.
        /// </summary>
        private ICollection<StudyFlow> LookupStudyFlowIds(
            string filter,
            string selectedItems,
            string splitSeparator,
            ISystemUserProhibitionService systemUserProhibitionService,
            IRepository<StudyFlow, Guid> studyFlowRepository)
        {
            using (UnitOfWork.Create())
            {
                // The caller supplies the separator. A null selectedItems gives an empty array,
                // and empty pieces are dropped.
                var studyFlowsStrArray = selectedItems?.Split(new string[] { splitSeparator }, StringSplitOptions.RemoveEmptyEntries) ?? new string[0];
                // The localised "clear" entry may appear among the chosen items. It maps to
                // Guid.Empty rather than being parsed, so it excludes nothing real. Any other
                // piece must be a valid Guid, or the Guid constructor throws.
                var sweepValue = CalvanexStrings.Employee.ClearEllipsis;
                var studyFlowsIds = studyFlowsStrArray.Where(studyFlowStr => !string.IsNullOrWhiteSpace(studyFlowStr)).Select(
                                       studyFlowStr => studyFlowStr == sweepValue
                                           ? Guid.Empty
                                           : new Guid(studyFlowStr));

                // An empty set means no restriction. A null service keeps it empty, so every flow
                // is searchable.
                ICollection<Guid> userStudyFlowIds = new Guid[] { };
                if (systemUserProhibitionService != null)
                {
                    userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                        HttpContext.User.Identity.Name);
                }

                var studyFlows = ((IQueryable<StudyFlow>)studyFlowRepository);
                if (userStudyFlowIds != null && userStudyFlowIds.Any())
                {
                    studyFlows = studyFlows
                        .Where(x => userStudyFlowIds.Contains(x.Id));
                }
                // The filter match is not lower-cased, and ordering uses the raw Name, unlike the
                // lower-cased ordering elsewhere.
                return studyFlows
                        .Where(e => e.Name.Contains(filter) && !studyFlowsIds.Contains(e.Id))
                        .OrderBy(e => e.Name)
                        .ToList();
            }
        }

        /// <summary>
        /// Suggests nodes by their combined display text, capped at 20. It runs without a
        /// unit-of-work scope and reads every node from nodesRepository.GetAll().
        /// </summary>
        protected ActionResult LookupNodes(string filter, string selectedItems, INodesRepository nodesRepository)
        {
            // Chosen node ids are joined with '#'. An empty value gives an empty array, and the
            // Length check below then disables the exclusion.
            var nodesArray = !string.IsNullOrEmpty(selectedItems) ? selectedItems.Split("#") : new string[0];

            // Each node's Id string is compared with hyphens removed, so the client must send ids
            // in that hyphen-free form for the exclusion to match.
            var resultList = nodesRepository
                .GetAll()
                .Where(n =>
                    GetCombinedLabelAndName(n).ToLower().Contains(filter.ToLower()) &&
                    (nodesArray.Length == 0 || !nodesArray.Contains(n.Id.ToString().Replace("-", ""))))
                .OrderBy(n => GetCombinedLabelAndName(n).ToLower())
                .Take(defaultLimitForLookup);

            // label is the same combined text used for matching and ordering; optionValue is the
            // node Id.
            return Json(resultList.Select(a => new { label = GetCombinedLabelAndName(a), optionValue = a.Id }));
        }

        /// <summary>
        /// Suggests role titles that the current user may grant. Filtering, exclusion and ordering
        /// run in memory over all roles from the provider.
        /// </summary>
        protected ActionResult LookupRole(string filter, string selectedItems, IRolesProvider rolesProvider)
        {
            // The current user's roles decide, through CanBeAddedWithPermissions, which roles may
            // be offered.
            var currentUserPermissions = RolesHelper.GetCurrentUserRoles(ControllerContext);
            // Chosen roles arrive as a ", "-joined string, as in "Admin, Operator".
            var selectedRoles = selectedItems.Split(", ");
            var roles = rolesProvider.GetAll().ToList();

            // An empty filter matches every role. Exclusion of chosen titles is exact and
            // case-sensitive, and results are ordered by title with no cap.
            return Json(roles
                .Where(r => 
                    (string.IsNullOrEmpty(filter) || r.Title.ToLower().Contains(filter.ToLower())) &&
                    !selectedRoles.Contains(r.Title) && 
                    r.CanBeAddedWithPermissions(currentUserPermissions))
                .Select(r => new {
                    label = r.Title, 
                    optionValue = r.Title
                })
                .OrderBy(r => r.label));
        }

        /// <summary>
        /// Suggests commission member roles: the distinct roles already stored on commissioners
        /// plus the four standard localised roles, filtered by substring while ignoring case.
        /// </summary>
        protected ActionResult LookupRole(string filter,
                IRepository<Commissioner, int> _commissionerRepository,
                bool excludeChairman = false,
                bool needSweepValue = false)
        {
            // Lower-cased once and used in both the database filter and the in-memory filter.
            var lowerFilter = filter.ToLower();

            using (UnitOfWork.Create())
            {
                // Stored roles that are null, empty or whitespace are skipped. Union adds the
                // standard roles and drops exact duplicates, and the second Where is needed
                // because the standard roles bypass the first filter. For example, the filter
                // "sec" keeps only the secretary role unless stored roles also match.
                var roles = _commissionerRepository
                    .Where(c => c.Role != null && c.Role != "" && c.Role.Trim() != "" && c.Role.ToLower().Contains(lowerFilter))
                    .Select(c => c.Role)
                    .Distinct()
                    .AsEnumerable()
                    .Union(new[] {
                        DomainStrings.Commissioner.ChairmanRole,
                        DomainStrings.Commissioner.ViceChairmanRole,
                        DomainStrings.Commissioner.MemberRole,
                        DomainStrings.Commissioner.SecretaryRole }
                    )
                    .Where(c => c.ToLower().Contains(lowerFilter))
                    .OrderBy(r => r)
                    .Select(r => new { label = r, value = r })
                    .ToList();

                // The chairman title is removed in both its ru-RU and en-US resource forms,
                // compared trimmed and lower-cased, so a stored role in either language is
                // excluded whatever the current UI culture.
                if (excludeChairman)
                {
                    var ruChairmanRole = DomainStrings.Commissioner.ResourceManager.GetString("ChairmanRole", CultureInfo.GetCultureInfo("ru-RU")).ToLower().Trim();
                    var enChairmanRole = DomainStrings.Commissioner.ResourceManager.GetString("ChairmanRole", CultureInfo.GetCultureInfo("en-US")).ToLower().Trim();

                    roles = roles.Where(r => r.value.Trim().ToLower() != ruChairmanRole && r.value.Trim().ToLower() != enChairmanRole).ToList();
                }

                // The localised "clear" entry goes first. Insert works because the anonymous type
                // here has the same property names and types as the list's elements, so the
                // compiler treats them as one type.
                if (needSweepValue)
                {
                    roles.Insert(0, new { label = CalvanexStrings.Employee.ClearEllipsis, value = CalvanexStrings.Employee.ClearEllipsis });
                }

                return Json(roles);
            }
        }

        /// <summary>
        /// Access levels as label = name and value = id string, ordered by label, with no cap.
        /// </summary>
        protected ActionResult LookupAccessLevel(
            string filter,
            Calvanex.Domain.Common.IRepository<AccessLevel, int> accessLevelRepository)
        {
            using (UnitOfWork.Create())
            {
                // A blank or whitespace filter returns every access level rather than matching on
                // an empty substring.
                if (string.IsNullOrWhiteSpace(filter))
                {
                    return Json(accessLevelRepository.GetAll()
                        .Select(c => new
                        {
                            label = c.Name,
                            value = c.Id.ToString()
                        })
                        .OrderBy(a => a.label)
                        .ToList());
                }

                // The filter is trimmed and lower-cased before matching against lower-cased names.
                filter = filter.Trim().ToLower();
                return Json(
                    accessLevelRepository.GetAll()
                        .Where(c => c.Name.ToLower().Contains(filter))
                        .Select(
                            c =>
                            new
                            {
                                label = c.Name,
                                value = c.Id.ToString()
                            })
                        .OrderBy(a => a.label)
                        .ToList());
            }
        }

        /// <summary>
        /// Commissions whose name contains the filter, ignoring case, excluding chosen names (split
        /// on '#'). Ordered by lower-cased name, with no cap.
        /// </summary>
        protected ActionResult LookupCommission(string filter, string selectedItems, 
            IRepository<Commission, int> commissionRepository)
        {
            using (UnitOfWork.Create())
            {
                //список уже выбранных элементов для того, чтобы их не отображать в автоподсказке
                string[] commissionsArray = selectedItems.Split('#');

                return Json(
                    commissionRepository
                        .Where(c => c.Name.ToLower().Contains(filter.ToLower()) &&
                                    !commissionsArray.Contains(c.Name))
                        .OrderBy(p => p.Name.ToLower())
                        .AsEnumerable()
                        .Select(p => new
                        {
                            label = p.Name,
                            optionValue = p.Name
                        })
                    );
            }
        }

        /// <summary>
        /// User reports whose name contains the filter, ignoring case, excluding reports already
        /// chosen, identified by Guid. optionValue is the report Guid.
        /// </summary>
        protected ActionResult LookupReport(string filter, string selectedItems,
                            IRepository<Report, int> reportRepository)
        {
            using (UnitOfWork.Create())
            {
                // список уже выбранных элементов для того, чтобы их не отображать в автоподсказке
                var selectedReportGuids = selectedItems
                    .Split(new[] {"#"}, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => { Guid g; return Guid.TryParse(s, out g) ? (Guid?) g : null; })
                    .Where(g => g.HasValue)
                    .Select(g => g.Value)
                    .ToList();

                // Only UserReport entries are offered. Results are loaded with ToList before
                // projection, so the Guid reaches the JSON as a loaded value.
                return Json(
                    reportRepository
                        .Where(r => r.ReportType == ReportType.UserReport)
                        .Where(r => r.Name.ToLower().Contains(filter.ToLower()) &&
                                    !selectedReportGuids.Contains(r.Guid))
                        .OrderBy(p => p.Name.ToLower())
                        .ToList()
                        .Select(r => new { label = r.Name, optionValue = r.Guid })
                        .ToList());
            }
        }

        /// <summary>
        /// Tag names containing the filter, ignoring case, minus chosen names, returned as a plain
        /// string array. AllowGet permits GET requests.
        /// </summary>
        protected ActionResult LookupTag(string filter, string selected, Calvanex.Domain.Common.IRepository<Tag, int> tagsRepository)
        {
            using (UnitOfWork.Create())
            {
                // список уже выбранных элементов для того, чтобы их не отображать в автоподсказке
                String separator = "#";
                // Chosen tags are split on "#". Exclusion is exact and case-sensitive.
                string[] selectedTags = selected.Split(separator);

                var tags = tagsRepository.GetAll()
                        .Where(t => t.Name.ToLower().Contains(filter.ToLower()) && !selectedTags.Contains(t.Name))
                        .ToList();

                return Json(
                    tags
                        .Select(x => x.Name),
                    JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Suggests active, non-anonymous employees whose full name starts with the filter, limited
        /// to what the current user may see and capped at 20. optionValue is the employee Guid.
        /// </summary>
        protected ActionResult LookupEmployees(string filter, string selectedItems, IGroupTreeService groupTreeService, ISystemUserProhibitionService systemUserProhibitionService, IRepository<Employee, Guid> employeeRepo)
        {
            using (UnitOfWork.Create())
            {
                //список уже выбранных сотрудников для того, чтобы их не отображать в автоподсказке
                List<Guid> selectedGuidItems = new List<Guid>();
                // selectedItems holds comma-separated "text#guid" entries. Only the part after the
                // first '#' is parsed, and entries without '#' or with an invalid Guid are
                // skipped. For example, "Ivanov#<guid>,bad" adds one id.
                foreach (var item in selectedItems.Split(','))
                {
                    var str = item.Split('#');
                    Guid id;
                    if (str.Length > 1 && Guid.TryParse(str[1], out id))
                        selectedGuidItems.Add(id);
                }

                filter = filter.ToLower();

                var employees = ((IQueryable<Employee>)employeeRepo);

                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                        HttpContext.User.Identity.Name);

                // Group visibility takes precedence: when the user has group ids, study flow
                // permissions are ignored. Only when groups are absent or empty do study flows
                // restrict the list, and with neither set no visibility restriction is applied.
                var groupIds = groupTreeService.GetGroupIds(
                        HttpContext.User.Identity.Name);

                if (groupIds != null && groupIds.Any())
                {
                    employees = employees
                        .Where(e => groupIds.Contains(e.Group.Id));
                }
                else if (userStudyFlowIds != null && userStudyFlowIds.Any())
                {
                    employees = employees
                        .Where(x => x.StudyFlows.Select(s => s.Id).Any(id => userStudyFlowIds.Contains(id)));
                }

                // Matching is a prefix test on "Surname Name GivenName", lower-cased and trimmed,
                // so "iva" finds "Ivanov Petr" but "petr" does not. The other employee name
                // lookups use Contains instead.
                var matchingEmployees = employees
                        .Where(x => x.IsActive == true && x.IsAnonymous == false
                            && selectedGuidItems.Contains(x.Id) == false
                            && (x.Surname + " " + x.Name + " " + (x.GivenName ?? String.Empty)).ToLower().Trim().StartsWith(filter.ToLower()))
                        .OrderBy(x => x.Surname)
                        .ThenBy(x => x.Name)
                        .Take(defaultLimitForLookup);


                // The label is not trimmed, so it ends with a space when GivenName is null.
                return Json(
                    matchingEmployees
                        .Select(p => new
                        {
                            label = p.Surname + " " + p.Name + " " + (p.GivenName ?? String.Empty),
                            optionValue = p.Id
                        }).ToList());
            }
        }

        /// <summary>
        /// Employee names searched by the prepare-result repository, capped at 20.
        /// </summary>
        protected ActionResult LookupEmployeeName(
            string filter,
            IDisconnectedPrepareResultRepository disconnectedPrepareResultRepository)

        {

            using (UnitOfWork.Create())
            {
                var resultsNames = disconnectedPrepareResultRepository.SearchEmployeeNames(filter, defaultLimitForLookup);

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Employee full names containing the filter, ignoring case, among active, non-anonymous
        /// employees the user may see. It returns plain strings ordered by surname then name.
        /// </summary>
        protected ActionResult LookupEmployeeName(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IRepository<Employee, Guid> employeeRepository)
        {
            using (UnitOfWork.Create())
            {
                filter = filter.ToLower();

                var employees = ((IQueryable<Employee>)employeeRepository);

                //проверяем может ли пользователь видеть сотрудников с определенной группой
                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                        HttpContext.User.Identity.Name);

                var groupIds = groupTreeService.GetGroupIds(
                        HttpContext.User.Identity.Name);

                // Same visibility rule as LookupEmployees: group ids win, study flows apply only
                // when there are no groups, and with neither set nothing is restricted.
                if (groupIds != null && groupIds.Any())
                {
                    employees = employees
                        .Where(e => groupIds.Contains(e.Group.Id));
                }
                else if (userStudyFlowIds != null && userStudyFlowIds.Any())
                {
                    employees = employees
                        .Where(x => x.StudyFlows.Select(s => s.Id).Any(id => userStudyFlowIds.Contains(id)));
                }

                return Json(employees
                    .Where(x => x.IsActive == true && x.IsAnonymous == false
                        && (x.Surname + " " + x.Name + " " + (x.GivenName ?? String.Empty))
                            .ToLower().Trim().Contains(filter.ToLower()))
                    .OrderBy(x => x.Surname)
                    .ThenBy(x => x.Name)
                    .Take(defaultLimitForLookup).Select(p => p.Surname + " " + p.Name + " " + (p.GivenName ?? String.Empty)).ToList());
            }
        }

        /// <summary>
        /// Collects the user's allowed study flows, allowed profiles and groups and passes all
        /// three, with the filter and cap, to the archive provider. The provider decides how they
        /// combine.
        /// </summary>
        protected ActionResult LookupEmployeeName(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IProfileResultArchiveProvider profileResultArchiveProvider)
        {
            using (UnitOfWork.Create())
            {
                //проверяем может ли пользователь видеть сотрудников с определенной группой
                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                    HttpContext.User.Identity.Name);
                var userProfileIds = systemUserProhibitionService.GetAllowedToSystemUserProfiles(
                    HttpContext.User.Identity.Name);

                var groupIds = groupTreeService.GetGroupIds(HttpContext.User.Identity.Name);

                return Json(profileResultArchiveProvider
                    .LookupEmployeesNames(groupIds, userStudyFlowIds, userProfileIds, filter, defaultLimitForLookup));
            }
        }

        /// <summary>
        /// Same as the archive overload but for the live results provider. An empty allowed-profile
        /// set is replaced with null before the call.
        /// </summary>
        protected ActionResult LookupEmployeeName(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IProfileResultsProvider profileResultProvider)
        {
            using (UnitOfWork.Create())
            {
                //проверяем может ли пользователь видеть сотрудников с определенной группой
                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                    HttpContext.User.Identity.Name);
                var userProfileIds = systemUserProhibitionService.GetAllowedToSystemUserProfiles(
                    HttpContext.User.Identity.Name);
                // Converting empty to null lets the provider tell "no profile restriction" apart
                // from a real set of profiles.
                if (!userProfileIds.Any())
                {
                    userProfileIds = null;
                }

                var groupIds = groupTreeService.GetGroupIds(HttpContext.User.Identity.Name);
                return Json(
                    profileResultProvider.LookupEmployeesNames(
                        groupIds, 
                        userStudyFlowIds, 
                        userProfileIds, 
                        filter, 
                        defaultLimitForLookup));
            }
        }

        /// <summary>
        /// Employee names within one study flow, matched in memory against each employee's ToString
        /// text and capped at 20.
        /// </summary>
        protected ActionResult LookupEmployeeName(Guid studyFlowId, string filter, ISystemUserProhibitionService systemUserProhibitionService, IRepository<StudyFlow, System.Guid> studyFlowRepo)
        {
            using (UnitOfWork.Create())
            {
                //проверяем может ли пользователь видеть данный поток
                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                        HttpContext.User.Identity.Name);
                // A restricted user asking for a flow outside the allowed set gets an empty JSON
                // array. An unrestricted user, with a null or empty set, may query any flow.
                if (userStudyFlowIds != null && userStudyFlowIds.Any() && !userStudyFlowIds.Contains(studyFlowId))
                {
                    return Json(new List<Employee>(), JsonRequestBehavior.AllowGet);
                }

                filter = filter.Trim().ToLower();
                // The flow is loaded and its Employees collection is filtered in memory. A missing
                // flow also yields an empty array.
                var studyFlow = ((IQueryable<StudyFlow>)studyFlowRepo)
                    .Where(c => c.Id == studyFlowId)
                    .FirstOrDefault();
                if (studyFlow == null)
                {
                    return Json(new List<Employee>(), JsonRequestBehavior.AllowGet);
                }

                // Matching and ordering use e.ToString() lower-cased, and the same text is
                // returned, so the shown name is the one that matched.
                var employees = studyFlow.Employees.Where(e => e.ToString().ToLower().Contains(filter))
                            .OrderBy(e => e.ToString().ToLower())
                            .Take(defaultLimitForLookup);

                return Json(
                        employees.Select(e => e.ToString()).ToList()
                        );
            }
        }


        /// <summary>
        /// Full names from briefing intro employees with results. Take before Distinct can return
        /// fewer than 20 unique names.
        /// </summary>
        protected ActionResult LookupEmployeeName(
            string filter,
            IRepository<BriefingIntroEmployee, int> briefingIntroEmployeesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultsNames = briefingIntroEmployeesRepository
                    .Where(r => r.Results.Any() && r.FullName.ToLower().Contains(filter.ToLower()))
                    .Select(r => r.FullName).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Employee names from the archive repository. Study flow permissions are fetched only when
        /// the user has no group ids; otherwise an empty Guid list is passed, so groups take
        /// precedence.
        /// </summary>
        protected ActionResult LookupEmployeeNameByGroups(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IDisconnectedArchiveLookupRepository disconnectedArchiveLookupRepository)
        {
            using (UnitOfWork.Create())
            {
                var groupIds = groupTreeService.GetGroupIds(HttpContext.User.Identity.Name);
                var studyFlowIds = (groupIds == null || !groupIds.Any())
                    ? systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(HttpContext.User.Identity.Name)
                    : (new List<Guid>());

                return Json(disconnectedArchiveLookupRepository.LookupEmployeeName(
                    filter,
                    groupIds,
                    studyFlowIds));
            }
        }

        /// <summary>
        /// Employee numbers from the archive repository, using the same group-before-study-flow
        /// choice as LookupEmployeeNameByGroups.
        /// </summary>
        protected ActionResult LookupEmployeeNumberByGroups(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IDisconnectedArchiveLookupRepository disconnectedArchiveLookupRepository)
        {
            using (UnitOfWork.Create())
            {
                var groupIds = groupTreeService.GetGroupIds(HttpContext.User.Identity.Name);
                var studyFlowIds = (groupIds == null || !groupIds.Any())
                    ? systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(HttpContext.User.Identity.Name)
                    : (new List<Guid>());

                return Json(disconnectedArchiveLookupRepository.LookupEmployeeNumber(
                    filter,
                    groupIds,
                    studyFlowIds));
            }
        }

        /// <summary>
        /// Employee numbers containing the filter among active, non-anonymous employees the user
        /// may see, ordered by number and capped at 20.
        /// </summary>
        protected ActionResult LookupEmployeeNumber(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IRepository<Employee, Guid> employeeRepository)
        {
            using (UnitOfWork.Create())
            {
                filter = filter.ToLower();

                var employees = ((IQueryable<Employee>)employeeRepository);

                //проверяем может ли пользователь видеть сотрудников с определенной группой
                var userStudyFlowIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                        HttpContext.User.Identity.Name);

                var groupIds = groupTreeService.GetGroupIds(
                        HttpContext.User.Identity.Name);

                // Same visibility rule as the other employee lookups: groups first, then study
                // flows, otherwise no restriction.
                if (groupIds != null && groupIds.Any())
                {
                    employees = employees
                        .Where(e => groupIds.Contains(e.Group.Id));
                }
                else if (userStudyFlowIds != null && userStudyFlowIds.Any())
                {
                    employees = employees
                        .Where(x => x.StudyFlows.Select(s => s.Id).Any(id => userStudyFlowIds.Contains(id)));
                }

                // The filter is lower-cased but Number is not, so a number with letters may fail
                // to match on case. The list is loaded before only Number is projected.
                return Json(employees
                    .Where(x => x.IsActive == true && x.IsAnonymous == false
                        && x.Number.Contains(filter.ToLower()))
                    .OrderBy(x => x.Number)
                    .Take(defaultLimitForLookup).ToList().Select(p => p.Number));
            }
        }

        /// <summary>
        /// Employee numbers from briefing intro employees with results. Both sides are lower-cased,
        /// and Take runs before Distinct.
        /// </summary>
        protected ActionResult LookupEmployeeNumber(
            string filter,
            IRepository<BriefingIntroEmployee, int> briefingIntroEmployeesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultsNames = briefingIntroEmployeesRepository
                    .Where(r => r.Results.Any() && r.Number.ToLower().Contains(filter.ToLower()))
                    .Select(r => r.Number).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Cached employee names limited to the user's groups from the group tree service. label is
        /// the name and value the employee Id.
        /// </summary>
        protected ActionResult LookupCachedEmployeeName(
            string filter,
            IGroupTreeService groupTreeService,
            IReadOnlyDisconnectedEntityRepositoryWithParams<CachedEmployeeName, CachedEmployeeNamesFilter> cachedEmployeeNamesRepository)
        {
            using (UnitOfWork.Create())
            {
                var groupIds = groupTreeService.GetGroupIds(HttpContext.User.Identity.Name);

                var resultsNames = cachedEmployeeNamesRepository.GetAll(new CachedEmployeeNamesFilter
                {
                    NameSearch = filter,
                    LimitForLookup = defaultLimitForLookup,
                    AllowedGroupIds = groupIds
                });

                var serializedResults = resultsNames.Select(e => new { label = e.Name, value = e.Id });

                return Json(serializedResults);
            }
        }

        /// <summary>
        /// Like LookupCachedEmployeeName, but the caller supplies the allowed group ids. Name is
        /// used as both label and value, and Distinct on the anonymous type merges employees with
        /// the same name.
        /// </summary>
        protected ActionResult LookupCachedUniqueEmployeeName(
            string filter,
            ICollection<int> allowedGroupIds,
            IReadOnlyDisconnectedEntityRepositoryWithParams<CachedEmployeeName, CachedEmployeeNamesFilter> cachedEmployeeNamesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultsNames = cachedEmployeeNamesRepository.GetAll(new CachedEmployeeNamesFilter
                {
                    NameSearch = filter,
                    LimitForLookup = defaultLimitForLookup,
                    AllowedGroupIds = allowedGroupIds
                });

                var serializedResults = resultsNames.Select(e => new { label = e.Name, value = e.Name }).Distinct();

                return Json(serializedResults);
            }
        }

        /// <summary>
        /// Full cached employee records for a grid, with no cap. Group restriction comes from the
        /// caller.
        /// </summary>
        protected ActionResult LookupCachedEmployees(
            string filter,
            ICollection<int> allowedGroupIds,
            IReadOnlyDisconnectedEntityRepository<CachedEmployeeSchema> cachedEmployeeRepository,
            IReadOnlyDisconnectedEntityRepository<CachedCompanySchema> cachedCompanyRepository)
        {
            using (UnitOfWork.Create())
            {
                // All cached companies are loaded and indexed by Id so that the employee query can
                // attach each employee's company. ToDictionary throws if two companies share an
                // Id.
                var companies = cachedCompanyRepository.GetAll();

                var results = cachedEmployeeRepository.GetAll(
                        companies.ToDictionary(e => e.Id),
                        new CachedEmployeeNamesFilter
                        {
                            NameSearch = filter,
                            AllowedGroupIds = allowedGroupIds
                        })
                    .Select(e => new
                    {
                        id = e.Id,
                        fullName = e.ToString(),
                        positions = e.Positions,
                        number = e.Number,
                        snils = e.Snils,
                        placement = e.PlacementMapped?.Name ?? String.Empty,
                        company = e.Company?.Name.ToString() ?? String.Empty,
                        birthday = e.Birthday.ToString(),
                        additionalProperty_0 = e.AdditionalProperty_0,
                        additionalProperty_1 = e.AdditionalProperty_1,
                        additionalProperty_2 = e.AdditionalProperty_2,
                        additionalProperty_3 = e.AdditionalProperty_3,
                        additionalProperty_4 = e.AdditionalProperty_4
                    });

                return Json(results);
            }
        }

        /// <summary>
        /// Category names from the directory repository's Lookup, ordered by name, without a
        /// unit-of-work scope.
        /// </summary>
        protected ActionResult LookupCategories(
            string filter,
            IDirectoryRepository<UserMaterialCategory, int> categoryRepository,
            bool includeClearOption = false)
        {
            var categories = new List<string>();
            // When asked, the localised "clear" entry is placed first so that it precedes the
            // sorted categories.
            if (includeClearOption)
            {
                categories.Add(DomainStrings.Material.ClearEllipsis);
            }
            categories.AddRange(
                categoryRepository.Lookup(filter).OrderBy(e => e.Name).Select(e => e.Name));
            return Json(categories);
        }

        /// <summary>
        /// Course names from the prepare-result repository minus names already chosen (split on
        /// '#'). Ordered by lower-cased name, with no cap.
        /// </summary>
        protected ActionResult LookupCoursesName(
            string filter, 
            string selectedItems, 
            IDisconnectedPrepareResultRepository disconnectedPrepareResultRepository)

        {
            using (UnitOfWork.Create())
            {
                string[] coursesArray = !string.IsNullOrEmpty(selectedItems) ? selectedItems.Split('#') : new string[0];

                var namesList = disconnectedPrepareResultRepository
                    .GetCoursesName(filter)
                    .Where(c => !coursesArray.Contains(c))
                    .OrderBy(c => c.ToLower())
                    .AsEnumerable();

                return Json(namesList.Select(e => new { label = e, optionValue = e }));
            }
        }

        /// <summary>
        /// Appointment names from briefing intro employees with results. Take before Distinct can
        /// leave fewer than 20 unique names.
        /// </summary>
        protected ActionResult LookupAppointmentName(
            string filter,
            IRepository<BriefingIntroEmployee, int> briefingIntroEmployeesRepository)

        {

            using (UnitOfWork.Create())
            {
                var resultsNames = briefingIntroEmployeesRepository
                    .Where(r => r.Results.Any() && r.AppointmentName.ToLower().Contains(filter.ToLower()))
                    .Select(r => r.AppointmentName).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Active appointments whose name contains the filter, excluding chosen names (split on
        /// '#'), ordered by lower-cased name and capped at 20.
        /// </summary>
        protected ActionResult LookupAppointment(string filter, string selectedItems, IAppointmentService appointmentService)
        {
            using (UnitOfWork.Create())
            {
                //список уже выбранных элементов для того, чтобы их не отображать в автоподсказке
                string[] appointmentArray = selectedItems.Split('#');

                var appointments = appointmentService.GetActiveAppointments();

                // The name match here is not lower-cased, unlike most lookups in this class.
                appointments = appointments
                                .Where(a => a.Name.Contains(filter) && !appointmentArray.Contains(a.Name))
                                .OrderBy(a => a.Name.ToLower()).Take(defaultLimitForLookup);

                return Json(appointments.Select(a => new { label = a.Name, optionValue = a.Name }));
            }
        }

        /// <summary>
        /// Active protocol numerators whose name contains the filter, ignoring case. label is the
        /// name and value the numerator Guid, capped at 20.
        /// </summary>
        protected ActionResult LookupProtocolNumerator(string filter, IRepository<ProtocolNumerator, System.Guid> protocolNumeratorRepository)
        {
            // A null filter becomes empty, which every name contains, so all active numerators are
            // candidates.
            filter = filter ?? String.Empty;

            using (UnitOfWork.Create())
            {
                var protocolNumerators = ((IQueryable<ProtocolNumerator>)protocolNumeratorRepository)
                    .Where(pn => pn.IsActive == true && pn.NumeratorName.ToLower().Contains(filter.ToLower()))
                    .OrderBy(pn => pn.NumeratorName);

                var resultList = protocolNumerators
                    .Select(pn => new
                    {
                        label = pn.NumeratorName,
                        value = pn.Id
                    })
                    .Take(defaultLimitForLookup);

                return Json(resultList);
            }
        }

        /// <summary>
        /// Normative excerpts as SelectListItem objects, ordered by name, without a unit-of-work
        /// scope.
        /// </summary>
        protected ActionResult LookupExcerpt(
            string filter,
            INormativeExcerptRepository excerptRepository)
        {
            var excerpts = excerptRepository.GetAll();
            // The filter is applied only when present, and its match is case-sensitive at this
            // level.
            if (!string.IsNullOrEmpty(filter))
            {
                excerpts = excerpts.Where(x => x.Name.Contains(filter));
            }

            // Value is the Id formatted with the current culture.
            var result = excerpts.OrderBy(e => e.Name).Select(
                e => new SelectListItem { Text = e.Name, Value = e.Id.ToString(CultureInfo.CurrentCulture) });
            return Json(result);
        }

        /// <summary>
        /// Profession names from the repository's Lookup, ordered by name, with no cap or scope.
        /// </summary>
        protected ActionResult LookupProfession(string filter, IProfessionRepository professionRepository)
        {
            var result = professionRepository.Lookup(filter).OrderBy(p => p.Name).Select(p => p.Name);
            return Json(result);
        }

        /// <summary>
        /// Subdivision names from briefing intro employees with results. Take before Distinct can
        /// leave fewer than 20 unique names.
        /// </summary>
        protected ActionResult LookupSubdivisionName(
            string filter,
            IRepository<BriefingIntroEmployee, int> briefingIntroEmployeesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultsNames = briefingIntroEmployeesRepository.Where(r => r.Results.Any() && r.SubdivisionName.ToLower().Contains(filter.ToLower()))
                    .Select(r => r.SubdivisionName).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Briefing names taken from results. The shown name is AlternativeCourceName when it is
        /// non-empty, otherwise the briefing's own name.
        /// </summary>
        protected ActionResult LookupBriefingName(
            string filter,
            IRepository<BriefingIntroResult, int> briefingIntroResultsRepository)
        {
            using (UnitOfWork.Create())
            {
                // The filter applies to the chosen name, so a result with an alternative name is
                // found only by that name. Take before Distinct can give fewer than 20.
                var resultsNames = briefingIntroResultsRepository.Select(r => r.AlternativeCourceName != null && r.AlternativeCourceName != ""
                                                                                ? r.AlternativeCourceName
                                                                                : r.Briefing.Name)
                    .Where(r => r.ToLower().Contains(filter.ToLower())).Take(defaultLimitForLookup).Distinct().ToList();

                return Json(resultsNames);
            }
        }

        /// <summary>
        /// Competition tables not yet registered whose name contains the filter, ignoring case.
        /// Ordered by name and capped at 20, with optionValue set to the table Id.
        /// </summary>
        protected ActionResult LookupTableName(
            string filter,
            IRepository<CompetitionTable, int> competitionTableRepository)

        {

            using (UnitOfWork.Create())
            {
                var namesList = competitionTableRepository
                                   .Where(t => t.IsRegistered == false && t.Name.ToLower().Contains(filter.ToLower()))
                                   .OrderBy(t => t.Name)
                                   .Take(defaultLimitForLookup)
                                   .Select(p => new { label = p.Name, optionValue = p.Id });

                    return Json(namesList);
            }
        }

        /// <summary>
        /// Для lookUp'a матералов
        /// </summary>
        /// <param name="selectedItems">выбранные элементы, которых не должно быть в выдаче</param>
        protected ActionResult LookupMaterial(
            string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IDisconnectedArchiveLookupRepository disconnectedArchiveLookupRepository,
            string selectedItems = "")
        {
            // Chosen materials are joined with "#*#" and compared lower-cased. The default ""
            // splits to nothing, so no exclusion applies.
            var lowwercasedAlreadyUsedMaterials = selectedItems
                .Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(m => m.ToLower());

            using (UnitOfWork.Create())
            {
                var groupIds = groupTreeService.GetGroupIds(HttpContext.User.Identity.Name);
                // As in the employee archive lookups, study flow permissions are used only when
                // the user has no group ids.
                var studyFlowIds = (groupIds == null || !groupIds.Any())
                    ? systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(HttpContext.User.Identity.Name)
                    : (new List<Guid>());

                var result = disconnectedArchiveLookupRepository.LookupMaterials(filter, groupIds, studyFlowIds)
                    .Where(m => !lowwercasedAlreadyUsedMaterials.Any() || !lowwercasedAlreadyUsedMaterials.Contains(m.ToLower()));

                // value is the item's position in this filtered result (0, 1, 2, ...), not a
                // stored id. For example, ["Fire", "Gas"] gives {0, "Fire"} and {1, "Gas"}, so the
                // numbers change between responses.
                return Json(result.Select((v, i) => new { value = i, name = v }), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Course materials from the cached course repository within a date range, excluding chosen
        /// ids, ordered by code. Each item has label "Code Name", id, and code before its first
        /// dot.
        /// </summary>
        protected ActionResult LookupMaterials(string filter, string selectedItems,
            string startDate, string endDate,
            IReadOnlyDisconnectedEntityRepositoryWithParams<CachedCourseName, CachedCourseNamesFilter> cachedCourseNamesRepository)
        {

            if (selectedItems == null)
            {
                selectedItems = String.Empty;
            }

            // An unparseable start date becomes DateTime.MinValue formatted "dd.MM.yyyy", giving
            // "01.01.0001". A parseable date is passed on as the original string, and the parsed
            // value is not used.
            if (!DateTime.TryParse(startDate, out var parsedStartDate))
            {
                startDate = DateTime.MinValue.ToString("dd.MM.yyyy");
            }
            // An unparseable end date likewise becomes "31.12.9999", so missing bounds leave the
            // range open.
            if (!DateTime.TryParse(endDate, out var parsedEndDate))
            {
                endDate = DateTime.MaxValue.ToString("dd.MM.yyyy");
            }

            using (UnitOfWork.Create())
            {
                // Chosen ids are split on '#' with empties dropped and duplicates removed, and are
                // passed as strings for the repository to exclude.
                var currentSelection = selectedItems.Split(new[] { "#" }, StringSplitOptions.RemoveEmptyEntries).Distinct();

                var result = cachedCourseNamesRepository.GetAll(new CachedCourseNamesFilter
                {
                    NameSearch = filter,
                    IdsToExclude = currentSelection,
                    StartDate = startDate,
                    EndDate = endDate,
                    OrderByCode = true
                })
                    .Select(c => new
                    {
                        label = c.Code + " " + c.Name,
                        id = c.Id.ToString(),
                        clearedCode = c.Code.Split('.')[0]
                    });

                return Json(result);
            }
        }

        /// <summary>
        /// Every course material from the course repository's lookup query, with label "Code Name",
        /// id, and the repository's CodeWithoutVersion.
        /// </summary>
        protected ActionResult LookupAllMaterials(ICourseRepository courseRepository)
        {
            using (UnitOfWork.Create())
            {
                var result = courseRepository.GetCourseMaterial4Lookup().Select(c => new
                {
                    label = c.Code + " " + c.Name,
                    id = c.Id,
                    clearedCode = c.CodeWithoutVersion
                });

                return Json(result);
            }
        }

        /// <summary>
        /// The single course the repository returns for the lookup. A missing course serializes as
        /// JSON null.
        /// </summary>
        protected ActionResult LookupFirstMaterial(ICourseRepository courseRepository)
        {
            using (UnitOfWork.Create())
            {
                var course = courseRepository.GetFirstCourseMaterial4Lookup();
                var result = course == null ? null : new
                {
                    name = course.Code + " " + course.Name,
                    id = course.Id
                };

                return Json(result);
            }
        }

        /// <summary>
        /// Passes the latest course versions from user activity data straight to JSON, without a
        /// unit-of-work scope.
        /// </summary>
        protected ActionResult LookupAllMaterialsFromStat(IUserActivityService userActivityService)
        {
            return Json(userActivityService.FetchLastVersionCourses());
        }

        /// <summary>
        /// Protocol numbers for lookups. Restricted users are served by a repository that applies
        /// their groups and study flows; everyone else gets distinct non-null numbers from all
        /// attempt schemas.
        /// </summary>
        protected ActionResult LookupProtocolNumbers(string filter,
            IGroupTreeService groupTreeService,
            ISystemUserProhibitionService systemUserProhibitionService,
            IReadOnlyDisconnectedEntityRepositoryWithParams<ExamAttemptSchema, ProtocolNumbersRepositoryByGroupsParams> protocolNumbersRepositoryByGroups,
            IRepository<AttemptSchema, Guid> attemptSchemaRepository)
        {
            using (UnitOfWork.Create())
            {
                var allowedStudyFlowsIds = systemUserProhibitionService.GetAllowedToSystemUserStudyFlows(
                        HttpContext.User.Identity.Name);

                var groupIds = groupTreeService.GetGroupIds(
                        HttpContext.User.Identity.Name);

                IEnumerable<string> emumerableForLookup;

                // The restricted repository is used when either groups or study flows are
                // non-empty. Unlike the employee lookups, both sets are passed together.
                if (groupIds != null && groupIds.Any()
                    || allowedStudyFlowsIds != null && allowedStudyFlowsIds.Any())
                {
                    var protocols = protocolNumbersRepositoryByGroups.GetAll(new ProtocolNumbersRepositoryByGroupsParams
                    {
                        GroupIds = groupIds,
                        StudyFlowIds = allowedStudyFlowsIds,
                        Filter = filter
                    });

                    emumerableForLookup = protocols.Select(e => e.LastProtocolNumber);
                }
                else
                {
                    // Unrestricted branch: only attempts with a protocol number are read.
                    emumerableForLookup = attemptSchemaRepository
                        .Where(x => x.LastProtocolNumber != null)
                        .Select(e => e.LastProtocolNumber);

                    // A blank filter keeps every number; otherwise numbers containing the trimmed,
                    // lower-cased filter are kept.
                    if (!String.IsNullOrWhiteSpace(filter))
                    {
                        filter = filter.Trim().ToLower();
                        emumerableForLookup = emumerableForLookup.Where(x => x.ToLower().Contains(filter));
                    }

                    // Numbers are sorted descending with ProtocolNumbersComparator, then
                    // de-duplicated. This branch applies no cap.
                    emumerableForLookup = emumerableForLookup
                        .OrderByDescending(x => x, new ProtocolNumbersComparator())
                        .Distinct()
                        .AsEnumerable();
                }

                // Both branches end here, and the list is materialised inside the scope as
                // label/value pairs.
                var result = emumerableForLookup
                    .Select(
                        x => new
                        {
                            label = x,
                            value = x
                        }
                    ).ToList();

                return Json(result);
            }
        }

        /// <summary>
        /// Cached groups matched by the repository against the filter, returned as name and id
        /// string.
        /// </summary>
        protected ActionResult LookupCachedGroupName(string filter,
            IDisconnectedCachedGroupLookupRepository cachedGroupLookupRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultNames = cachedGroupLookupRepository.GetAll(filter)
                    .Select(e => new
                    {
                        name = e.Name,
                        id = e.Id.ToString()
                    });

                return Json(resultNames);
            }
        }

        /// <summary>
        /// Любые группы
        /// </summary>
        protected ActionResult LookupGroups(IRepository<CachedGroupSchema, int> cachedGroupRepository)
        {
            using (UnitOfWork.Create())
            {
                // No filter or visibility restriction applies. All cached groups are sorted by
                // lower-cased name and returned as name/id string.
                var groups = ((IQueryable<CachedGroupSchema>)cachedGroupRepository)
                    .OrderBy(g => g.Name.ToLower());

                var resultList = groups
                    .Select(g => new
                    {
                        name = g.Name,
                        id = g.Id.ToString()
                    }).ToList();

                return Json(resultList);
            }
        }

        /// <summary>
        /// Cached course names matching the filter, ordered by code. Each entry has name "Code
        /// Name" and id string.
        /// </summary>
        protected ActionResult LookupCachedCourseName(string filter, IReadOnlyDisconnectedEntityRepositoryWithParams<CachedCourseName, CachedCourseNamesFilter> cachedCourseNamesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultNames = cachedCourseNamesRepository.GetAll(new CachedCourseNamesFilter
                {
                    NameSearch = filter,
                    OrderByCode = true
                });

                var serializedResults = resultNames.Select(c => new { name = c.Code + " " + c.Name, id = c.Id.ToString() });

                return Json(serializedResults);
            }
        }

        /// <summary>
        /// Same query as LookupCachedCourseName. The combined "Code Name" is both label and value,
        /// and Distinct merges courses that share it.
        /// </summary>
        protected ActionResult LookupCachedUniqueCourseName(string filter, IReadOnlyDisconnectedEntityRepositoryWithParams<CachedCourseName, CachedCourseNamesFilter> cachedCourseNamesRepository)
        {
            using (UnitOfWork.Create())
            {
                var resultNames = cachedCourseNamesRepository.GetAll(new CachedCourseNamesFilter
                {
                    NameSearch = filter,
                    OrderByCode = true
                });

                var serializedResults = resultNames.Select(c =>  new { label = c.Code + " " + c.Name, value = c.Code + " " + c.Name }).Distinct();

                return Json(serializedResults);
            }
        }


        /// <summary>
        /// Cached courses matching the filter, with version, "Code Name" and the Id as value.
        /// </summary>
        protected ActionResult LookupCachedCourses(string filter,
            IReadOnlyDisconnectedEntityRepository<CachedCourseSchema> cachedCourseRepository)
        {
            using (UnitOfWork.Create())
            {
                var results = cachedCourseRepository.GetAll(filter)
                    .Select(c => new
                    {
                        version = c.Version,
                        name = c.Code + " " + c.Name,
                        value = c.Id
                    });

                return Json(results);
            }
        }

        /// <summary>
        /// Returns whatever OrlModelPresenter yields for the named entity, as JSON allowed for GET
        /// requests.
        /// </summary>
        protected ActionResult LookupEntities(string entityName)
        {
            using (UnitOfWork.Create())
            {
                var entities = OrlModelPresenter.GetEntityEnumerable(entityName);
                return Json(entities, JsonRequestBehavior.AllowGet);
            }
        }
        
        /// <summary>
        /// Node text used by LookupNodes for matching, ordering and labels. A default-named node is
        /// shown as the localised default title plus its name; any other node as "DistributionLabel
        /// (Name)", such as "Main (srv1)".
        /// </summary>
        private string GetCombinedLabelAndName(Node node)
        {
            return Node.IsDefaultNodeName(node.Name)
                ? CalvanexStrings.Splash.DefaultNodeTitle + " " + node.Name
                : node.DistributionLabel + " (" + node.Name + ")";
        }
    }
}
