/*
 * Plugs instruction packages into the generic material loader: it names the instructions directory
 * and the .eip extension, and builds an EipInstructionFacade for each opened package reader.
 */
using Calvanex.Courses.Package;

using System;

namespace Calvanex.Briefing.Instructions
{
	public class EipInstructionLoader : MaterialLoaderBase<IInstructionFacade>
	{
		protected override String MaterialsDirectory
		{
			get { return @"instructions"; }
		}

		protected override String MaterialExtension
		{
			get { return @".eip"; }
		}

		protected override IInstructionFacade CreateFacade(ICoursePackageReader reader)
		{
			return new EipInstructionFacade(reader);
		}
	}
}
