/*
 * Builds a random test for a customizable briefing, taking its questions from the materials
 * CustomizableBriefingService resolves. Briefing types listed in
 * BriefingTypeService.NonRegularTypes count as unscheduled: they use the given actual date, pass
 * no worker id and clear the question history first.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class CustomizableBriefingTestGenerator : QuestionSetBriefingTestGenerator
    {
        private readonly INativeDbConnection _nativeDbConnection;
        private readonly bool _isUncsheduled;
        private readonly DateTime? _actualDate;

        public CustomizableBriefingTestGenerator(BriefingTestResult result, int questionsCount, BriefingHistory history, INativeDbConnection nativeDbConnection, DateTime actualDate)
            : base(null, result, questionsCount, history)
        {
            this._nativeDbConnection = nativeDbConnection;
            this._isUncsheduled = BriefingTypeService.NonRegularTypes.Contains(result.BriefingType);

            // Only unscheduled tests keep actualDate; regular ones store null, so the repository
            // gets no date.
            if (this._isUncsheduled)
            {
                this._actualDate = actualDate;
            }
            else
            {
                this._actualDate = null;
            }
        }

        public override CreateRandomBriefingTestResult CreateRandomTest()
        {
            if (this._isUncsheduled)
            {
                // Clearing both lists before the base call means base.CreateRandomTest sees no
                // last or previous questions for unscheduled tests.
                this._history.LastQuestions = null;
                this._history.PreviousQuestions = null;
            }            

            return base.CreateRandomTest();
        }

        protected override Tuple<IEnumerable<BriefingQuestion>, AttachedMaterials> GetQuestionsAndMaterialsNames()
        {
            // Unscheduled tests get briefing-wide materials for actualDate; regular tests get the
            // worker's materials with no date.
            return CustomizableBriefingService.GetQuestionsAndMaterialsNames(this._result.Briefing, this._isUncsheduled ? (int?)null : this._history.WorkerId, this._actualDate, this._nativeDbConnection);
        }        
    }
}
