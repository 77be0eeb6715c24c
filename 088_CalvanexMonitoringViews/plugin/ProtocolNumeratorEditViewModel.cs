using System;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The form of ProtocolNumerators/Edit: a protocol numerator's name, template, first value and
    /// whether it is the default one.
    /// </summary>
    public class ProtocolNumeratorEditViewModel
    {
        public Guid Id { get; set; }

        public string NumeratorName { get; set; }

        public string NumeratorTemplate { get; set; }

        public int InitialIteratorValue { get; set; }

        public bool IsDefault { get; set; }
    }
}
