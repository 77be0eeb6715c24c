/*
 * Preparation is acquired for a new employee id, so no earlier activity of that employee takes
 * part. An exam is then refused with an image reference for the English exit-preparation image.
 * After Release the exam is acquired, and now preparation is refused in turn.
 */
using System;
using Calvanex.Core.Security;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Web.Controllers.Exceptions;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// An employee in exam preparation can't start an exam at the same time (and back), until the
    /// preparation is released.
    /// </summary>
    public class EmployeeActivityTests
    {
        [Fact]
        public void Exam_during_preparation_is_refused_until_released()
        {
            var identity = new EmployeeAuthorizationResult(EmployeeAccessTokenAuthorizationResult.AsAuthorized(Guid.NewGuid()));
            EmployeeActivity.Acquire(identity, EmployeeActivityScope.Prepare, "en-US", null);

            var error = Assert.Throws<CantExamAndPreparationSimultaneouslyException>(
                () => EmployeeActivity.Acquire(identity, EmployeeActivityScope.Exam, "en-US", null));
            Assert.Contains("exitPrepareEn.svg", error.ImageReference);

            // Without this release the exam acquire below would throw as well.
            EmployeeActivity.Release(identity, null);
            EmployeeActivity.Acquire(identity, EmployeeActivityScope.Exam, "en-US", null);
            Assert.Throws<CantExamAndPreparationSimultaneouslyException>(
                () => EmployeeActivity.Acquire(identity, EmployeeActivityScope.Prepare, "en-US", null));
        }
    }
}
