/*
 * Collects the names of instructions linked to a briefing test result. The result's kind picks the
 * path. Customizable briefings are handed to CustomizableBriefingService. Unscheduled
 * instruction-set briefings read the set's instructions. Every other briefing derives instruction
 * codes from its questions. In both non-customizable paths, BriefingsNames is an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.DataServices
{
	public class BriefingAttachedMaterialsService : IAttachedMaterialsService
	{
		private readonly INativeDbConnection _nativeDbConnection;
		private readonly IRepository<Instruction, int> _instructionRepo;
		private readonly IRepository<BriefingInstructionSet, int> _instructioSetRepo;

		public BriefingAttachedMaterialsService(INativeDbConnection nativeDbConnection, IRepository<Instruction, int> instructionRepo, IRepository<BriefingInstructionSet, int> instructioSetRepo)
		{
			_nativeDbConnection = nativeDbConnection;
			_instructionRepo = instructionRepo;
			_instructioSetRepo = instructioSetRepo;
		}

		public AttachedMaterials GetAttachedMaterials(BriefingTestResult result, int? workerId, DateTime? date)
		{
			if (result.Briefing.IsCustomizable)
				return CustomizableBriefingService.GetAttachedMaterials(result.Briefing, workerId, _nativeDbConnection, date);

			if (result.BriefingType == BriefingType.UnscheduledInstructionSetWithTest)
				return GetAttachedMaterialsForInstructionSet(result.Briefing.Id);

			return GetAttachedMaterialsForCommonBriefing(result.Briefing);
		}

		private AttachedMaterials GetAttachedMaterialsForInstructionSet(int briefingId)
		{
			var attachedMaterials = new AttachedMaterials();
			attachedMaterials.BriefingsNames = new List<string>();

			// Expects a set to exist for the briefing. If FirstOrDefault returns null, accessing
			// Instructions throws.
			attachedMaterials.InstructionsNames = _instructioSetRepo.FirstOrDefault(i => i.Briefing.Id == briefingId).Instructions.Select(x => x.Name).ToList();

			return attachedMaterials;
		}

		private AttachedMaterials GetAttachedMaterialsForCommonBriefing(Entities.Briefing briefing)
		{
			var attachedMaterials = new AttachedMaterials();
			attachedMaterials.BriefingsNames = new List<string>();

			var instructionCodes = briefing.Questions.Select(e => e.InstructionCode).Distinct().ToList();
			if (instructionCodes.Any())
			{
				// Only active, locked instructions whose Number is one of the codes count.
				// ToDictionary throws if two such instructions share a Number.
				var instructionNumberNameDict = _instructionRepo.Where(i => i.IsActive && i.IsLocked && i.Number != null && instructionCodes.Contains(i.Number))
					.Select(i => new { Number = i.Number, Name = i.Name })
					.ToDictionary(k => k.Number, v => v.Name);

				// Codes with no matching instruction are kept as raw codes, so none is dropped.
				var newInstructionCodes = instructionCodes.Where(x => !instructionNumberNameDict.ContainsKey(x));

				// Matched names come first and the leftover codes follow. With codes A and B,
				// where only A matches an instruction named "Fire", the result is ["Fire", "B"].
				attachedMaterials.InstructionsNames = instructionNumberNameDict.Select(x => x.Value).Concat(newInstructionCodes).ToList();
			}
			else
				attachedMaterials.InstructionsNames = new List<string>();

			return attachedMaterials;
		}
	}
}
