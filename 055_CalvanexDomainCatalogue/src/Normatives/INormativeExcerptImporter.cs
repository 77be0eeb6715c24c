/*
 * Declares the import of an ITestFromNormatives into GeneratedFromNormativesUserMaterialBranch
 * results, with a copy postfix format string passed to both overloads.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptImporter
    {
        /// <summary>
        /// Unlike the single-branch overload below, this overload also takes a sequence of Node
        /// values and returns a sequence of branches.
        /// </summary>
        IEnumerable<GeneratedFromNormativesUserMaterialBranch> Import(ITestFromNormatives test, string copyPostfixFormat, IEnumerable<Node> nodes);

        GeneratedFromNormativesUserMaterialBranch Import(ITestFromNormatives test, string copyPostfixFormat);
    }
}
