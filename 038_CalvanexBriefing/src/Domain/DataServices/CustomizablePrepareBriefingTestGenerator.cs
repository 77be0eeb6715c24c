/*
 * Prepares a customizable briefing test from the questions of every attached instruction and
 * briefing, with none of the worker or date filtering that CustomizableBriefingTestGenerator
 * applies.
 */
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class CustomizablePrepareBriefingTestGenerator : QuestionSetPrepareBriefingTestGenerator
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public CustomizablePrepareBriefingTestGenerator(BriefingTestResult briefingTestResult, INativeDbConnection nativeDbConnection)
            : base(briefingTestResult)
        {
            this._nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Instruction questions come first, and a briefing question whose Id is already present is
        /// dropped.
        /// </summary>
        protected override IEnumerable<BriefingQuestion> GetQuestions()
        {
            return CustomizableBriefingService.GetAllQuestions(this._briefingTestResult.Briefing);
        }
    }
}
