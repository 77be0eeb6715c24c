/*
 * Holds one briefing theme built from a stored stub. Its id goes to the UniqueObject base, while
 * the title, instruction codes and percent are copied into settable properties.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Briefings
{
    public class BriefingTheme : UniqueObject
    {
        #region Private Fields

        private Lazy<PackageFile> _file;

        #endregion //Private Fields

        #region Constructors

        public BriefingTheme(BriefingThemeStub stub, IBriefingFacade facade): base(stub.Id)
        {
            this.Title = stub.Title;
            this.InstructionsCodes = stub.InstructionsCodes;
            this.Percent = stub.Percent;
        }

        #endregion // Constructors

        public string Title { get; set; }

        public string[] InstructionsCodes { get; set; }

        public int Percent { get; set; }

        /// <summary>
        /// Needs a title that is not null, empty or whitespace, and a non-null code array with at
        /// least one entry. A titled theme with an empty array fails.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(this.Title) && this.InstructionsCodes != null &&
                   this.InstructionsCodes.Any();
        }
    }
}
