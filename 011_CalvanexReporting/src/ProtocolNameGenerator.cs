/*
 * Builds protocol names from a stored numerator template. GenerateProtocolName loads the
 * ProtocolNumerator by id inside a unit of work. When the template contains 'i', it first
 * increments the counter and commits it, so each such call gets a new number. GetGeneratedProtName
 * then puts that counter and the current local date into the template. Example: template 'Ni' with
 * a stored value of 5 is saved as 6 and yields 'N6'.
 */
using System;
using System.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter;

namespace Calvanex.Reporting
{
    public class ProtocolNameGenerator : IGenerateProtocolName
    {
        #region Ctor and props
        public ProtocolNameGenerator()
        {
            // The factory is read from the executing module's database once, when the object is
            // built.
            this._unitOfWorkFactory = PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

        #endregion
        
        public void GenerateProtocolName(Guid? protNumId, out string protocolName)
        {
            if (!protNumId.HasValue)
                throw new Exception("Could not generate protocol name, the numerator id is null. ");

            ProtocolNumerator protocolNumerator;

            using (var uow = _unitOfWorkFactory.Create())
            {
                protocolNumerator = Repository.Of<ProtocolNumerator, Guid>().GetById(protNumId);
                if (protocolNumerator == null)
                    throw new ArgumentNullException("protNumId", "Could not generate protocol name, the numerator with such id does not exist. ");

                // Incrementing before naming means the name uses the new counter value, while a
                // null template skips both steps and yields an empty name.
                if (protocolNumerator.NumeratorTemplate != null && protocolNumerator.NumeratorTemplate.Contains("i"))
                    IncrementIterator(uow,protocolNumerator);

                protocolName = GetGeneratedProtName(protocolNumerator.NumeratorTemplate, protocolNumerator.InitialIteratorValue);
            }
        }
        private string GetGeneratedProtName(string numTempl, int initialIterator)
        {
            if (numTempl == null)
                return string.Empty;

            DateTime now = DateTime.Now;

            // Every 'i' becomes the counter before any date code is replaced, so the inserted
            // digits cannot be taken for codes.
            if(numTempl.Contains("i"))
                numTempl = numTempl.Replace("i", initialIterator.ToString());

            // Two-letter codes give zero-padded values and take precedence, so if dd is present a
            // lone d elsewhere stays as written; the '%' prefix makes a single letter a custom
            // format.
            if (numTempl.Contains("dd"))
            {
                numTempl = numTempl.Replace("dd", now.ToString("dd"));
            }
            else
            {
                if (numTempl.Contains("d"))
                    numTempl = numTempl.Replace("d", now.ToString("%d"));
            }

            if (numTempl.Contains("MM"))
            {
                numTempl = numTempl.Replace("MM", now.ToString("MM"));
            }
            else
            {
                if (numTempl.Contains("M"))
                    numTempl = numTempl.Replace("M", now.ToString("%M"));
            }

            // yyyy is checked before yy and y, so a four-digit year code is not replaced as two
            // two-digit ones.
            if (numTempl.Contains("yyyy"))
            {
                numTempl = numTempl.Replace("yyyy", now.ToString("yyyy"));
            }
            else if (numTempl.Contains("yy"))
            {
                numTempl = numTempl.Replace("yy", now.ToString("yy"));
            }
            else
            {
                if (numTempl.Contains("y"))
                    numTempl = numTempl.Replace("y", now.ToString("%y"));
            }
            return numTempl;
        }

        private void IncrementIterator(IUnitOfWork uow, ProtocolNumerator protNum)
        {
            // The new value is committed through the caller's unit of work before the name is
            // built.
            protNum.InitialIteratorValue += 1;
            var repo = Repository.Of<ProtocolNumerator, Guid>();
            repo.Save(protNum);
            uow.Commit();
        }

        IUnitOfWorkFactory _unitOfWorkFactory;
    }
}
