/*
 * Checks the profile integration service with the integration off, as the briefing settings
 * default it. No briefing corresponds to an enterprise one, and shifting profiles fails for
 * nobody.
 */
using System.Collections.Generic;
using Calvanex.Integration;
using Calvanex.Service.Contract.KnowledgeControl.Shift;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The profile integration with the OKS integration off (the briefing settings' default).
    /// </summary>
    [Collection("executing briefing module")]
    public class ProfileIntegrationTests
    {
        private readonly ExecutingBriefingModule _fixture;

        public ProfileIntegrationTests(ExecutingBriefingModule fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void Without_the_integration_no_profile_corresponds_to_an_enterprise_one()
        {
            var service = new ProfileIntegrationService(_fixture.Module.Database.RepositoryFactory);

            Assert.Empty(service.BriefingIdsCorrespondEnterprise());
            // An empty employee list with a null second argument reports zero failures.
            Assert.Equal(0, service.ShiftProfiles(new List<EmployeeDto>(), null).FailedCount);
        }
    }
}
