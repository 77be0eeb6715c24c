using log4net.Layout.Pattern;
using log4net.Core;
using System;
using System.IO;

namespace JALNOTIX.Core.Logging {
    /// <summary>
    /// Возвращает новый уникальные guid при каждом вызове
    /// </summary>
    public class NewGuidPatternConverter : PatternLayoutConverter {
        /// <summary>
        /// Writes a fresh value for every event, so it tells lines apart but cannot link the lines
        /// of one request.
        /// </summary>
        protected override void Convert(TextWriter writer, LoggingEvent loggingEvent) {
            writer.Write(Guid.NewGuid());
        }
    }
}
