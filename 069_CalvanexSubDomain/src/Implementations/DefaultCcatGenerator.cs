/*
 * Builds the ccat.scc file for a queue item. It loads the existing catalogue from the configured
 * path or starts an empty one, places each of the item's materials at the positions the downloaded
 * catalog JSON gives, and writes the result to the item's output directory. Materials are matched
 * by code without its version part, every earlier entry of a material is removed before it is
 * reinserted, and containers missing on a path are created. The configured source catalogue file
 * is only read, never rewritten.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Calvanex.Package;
using Calvanex.Package.Contracts;
using Calvanex.Package.Contracts.Ccat;
using Calvanex.Package.Contracts.Courses;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.ValueObjects;

namespace Calvanex.Sub.Domain.Implementations
{
    public class DefaultCcatGenerator : ICcatGenerator
    {
        private readonly ICcatSerializer      _ccatSerializer;
        private readonly IMaterialsInfoProvider     _materialsInfoProvider;
        private readonly ISubConfiguration _configuration;

        public DefaultCcatGenerator(ICcatSerializer ccatSerializer, IMaterialsInfoProvider materialsInfoProvider, ISubConfiguration configuration)
        {
            _ccatSerializer = ccatSerializer;
            _materialsInfoProvider = materialsInfoProvider;
            _configuration = configuration;
        }

        public async Task GenerateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken)
        {
            var ccat = File.Exists(_configuration.CcatPath) 
                ? await _ccatSerializer.DeserializeAsync(_configuration.CcatPath, cancellationToken).ConfigureAwait(false) 
                : null;

            // Also covers a deserializer that returns null.
            ccat ??= new SccCatalogueDto
            {
                CatalogueType = MaterialType.Courses,
                Origin = CourseSource.CrossPlatform,
                Timestamp = DateTime.UtcNow,
                Branches = new LinkedList<SccContainerBranchDto>()
            };

            var directoryPath = coursesUpdateQueueItem.FetchOutDirectoryPath();
            var ccatOutPath = Path.Combine(directoryPath, "ccat.scc");
            // The old file is deleted before materials and catalog are read, so if a later step
            // throws, no stale ccat.scc remains.
            if (File.Exists(ccatOutPath))
            {
                File.Delete(ccatOutPath);
            }

            var materialsInfo = await _materialsInfoProvider.FetchAsync(coursesUpdateQueueItem, cancellationToken).ConfigureAwait(false);

            var catalog = await FetchCatalogAsync(coursesUpdateQueueItem).ConfigureAwait(false);
            
            Merge(ccat, materialsInfo, catalog);

            await _ccatSerializer.SerializeAsync(ccat, ccatOutPath, cancellationToken).ConfigureAwait(false);
        }

        private async Task<CatalogNode> FetchCatalogAsync(CoursesUpdateQueueItem coursesUpdateQueueItem)
        {
            // Null here makes Merge return without changes, so the ccat is written as loaded.
            // CatalogFileName is set by DefaultCatalogUpdaterViaZipArchive.
            if (string.IsNullOrWhiteSpace(coursesUpdateQueueItem.CatalogFileName)) return null;

            var catalogFilePath = Path.Combine(_configuration.CatalogDirPath, coursesUpdateQueueItem.CatalogFileName);
            if (!File.Exists(catalogFilePath)) return null;

            return JsonConvert.DeserializeObject<CatalogNode>(await File.ReadAllTextAsync(catalogFilePath).ConfigureAwait(false));
        }

        /// <summary>
        /// For each material, every catalog position is collected first, then its old entries are
        /// removed from all branches, then one entry is inserted per position. A material listed
        /// twice in the catalog therefore appears twice.
        /// </summary>
        private static void Merge(SccCatalogueDto ccat, ICollection<MaterialInfo> materialsInfo, CatalogNode catalog)
        {
            if (catalog == null) return;
            
            foreach (var material in materialsInfo)
            {
                var pathsWithArea = new List<(List<(string, int)>, string)>();
                TryFindMaterial(catalog, material, pathsWithArea);

                foreach (var subNode in ccat.Branches)
                {
                    ClearCurrentCatalogue(subNode, material);
                }

                foreach (var (path, area) in pathsWithArea)
                {
                    InsertNewMaterialInCcat(ccat, path, area, material);
                }
            }
        }

        /// <summary>
        /// Depth-first walk that builds paths of (name, order) pairs, where order is the 1-based
        /// position of a node among its siblings; a node with an empty name adds no step. Only the
        /// first matching material in a node counts, appended as (material.Code, zero-based index)
        /// together with that entry's Area. Each child gets its own copy of the path, so siblings
        /// do not share steps.
        /// </summary>
        private static void TryFindMaterial(CatalogNode node, MaterialInfo material, List<(List<(string, int)>, string)> pathsWithArea, List<(string, int)> currentPath = null, int order = 1)
        {
            currentPath ??= new List<(string, int)>();
            
            if (!string.IsNullOrEmpty(node.Name)) currentPath.Add((node.Name, order));

            if (node.Materials != null)
            {
                var materialIndex = node.Materials.FindIndex(n => GetCodeWithoutVersion(n.Code) == GetCodeWithoutVersion(material.Code));
                if (materialIndex != -1)
                {
                    var materialPath = new List<(string, int)>(currentPath) { (material.Code, materialIndex) };
                    pathsWithArea.Add((materialPath, node.Materials[materialIndex].Area));
                }
            }

            if (node.Nodes == null) return;

            var subOrder = 1;
            foreach (var subNode in node.Nodes)
            {
                var subPath = new List<(string, int)>(currentPath);
                TryFindMaterial(subNode, material, pathsWithArea, subPath, subOrder);
                subOrder++;
            }
        }

        /// <summary>
        /// Returns true when the caller should remove subNode: a material branch with the same
        /// versionless code, or a container left with no children after its matching descendants
        /// are removed, so emptied containers are pruned upward. Other branch types return false.
        /// </summary>
        private static bool ClearCurrentCatalogue(SccBranchBaseDto subNode, MaterialInfo material)
        {
            // ReSharper disable once ConvertIfStatementToSwitchStatement
            if (subNode is SccMaterialBranchDto)
            {
                if (subNode as SccMaterialBranchDto is { } materialDto && GetCodeWithoutVersion(materialDto.Code) == GetCodeWithoutVersion(material.Code)) return true;
            }
            else
            {
                if (subNode as SccContainerBranchDto is { } container)
                {
                    // Removals are collected first because changing SubNodes inside the foreach
                    // over it would break the enumeration.
                    var subNodesToRemove = new List<SccBranchBaseDto>(container.SubNodes.Count);
                    foreach (var ccatBranchBaseDto in container.SubNodes)
                    {
                        if (ClearCurrentCatalogue(ccatBranchBaseDto, material))
                        {
                            subNodesToRemove.Add(ccatBranchBaseDto);
                        }
                    }

                    foreach (var branchBaseDto in subNodesToRemove)
                    {
                        container.SubNodes.Remove(branchBaseDto);
                    }
                    
                    return !container.SubNodes.Any();
                }
            }

            return false;
        }

        private static void InsertNewMaterialInCcat(SccCatalogueDto ccat, List<(string, int)> path, string area, MaterialInfo material)
        {
            // path[0] names the top-level branch; a missing one is appended with Order 1000, and
            // filling continues from level 1.
            var branch = ccat.Branches.FirstOrDefault(b => b.Name == path[0].Item1);
            if (branch == null)
            {
                branch = new SccContainerBranchDto()
                {
                    Name = path[0].Item1,
                    Order = 1000,
                    SubNodes = new List<SccBranchBaseDto>()
                };

                ccat.Branches.AddLast(branch);
            }
            CreateNewBranchAndMaterial(branch, path, area, material, 1);
        }

        private static void CreateNewBranchAndMaterial(SccContainerBranchDto subNode, List<(string, int)> path, string area, MaterialInfo material, int level)
        {
            // Worked example: path [(Root,1),(Safety,2),(ABC123.ecp,3)]. Level 1 is not the last
            // index (2), so child container Safety is found or created with Order 20000. At level
            // 2 the node name matches path[1], so the material is added with Order 30000.
            if (level == path.Count - 1 && subNode.Name == path[level - 1].Item1)
            {
                subNode.SubNodes.Add(new SccMaterialBranchDto
                {
                    UniqueId = material.Id,
                    Code = material.Code,
                    Name = material.Name,
                    Area = area,
                    Order = path[level].Item2 * 10000,
                    MaterialType = material.IsTraining ? MaterialType.WebTest : MaterialType.Courses
                });
            }
            else
            {
                // The as cast yields null for a same-named material branch, so a new container is
                // created beside it.
                var newSubNode = subNode.SubNodes.FirstOrDefault(n => n.Name == path[level].Item1) as SccContainerBranchDto;
                if (newSubNode == null)
                {
                    newSubNode = new SccContainerBranchDto
                    {
                        Name = path[level].Item1,
                        UniqueId = Guid.NewGuid(),
                        Order = path[level].Item2 * 10000
                    };
                    
                    subNode.SubNodes.Add(newSubNode);
                }
                CreateNewBranchAndMaterial(newSubNode, path, area, material, level + 1);
            }
        }

        /// <summary>
        /// Returns the text before the first dot, so ABC123.ecp gives ABC123. Without a dot it
        /// returns the leading letters, underscores or spaces plus three digits, so ABC123v2 gives
        /// ABC123; it returns an empty string when that pattern does not match.
        /// </summary>
        private static string GetCodeWithoutVersion(string courseNumber)
        {
            var codeRegex = new Regex(@"^[a-zA-ZА-Яа-я_\s]+\d{3}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var extensionIndex = courseNumber.IndexOf('.');

            return extensionIndex <= -1 ? codeRegex.Match(courseNumber).Value : courseNumber[..extensionIndex];
        }
    }
}
