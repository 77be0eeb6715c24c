using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Calvanex.Docx.Helpers
{
    /// <summary>
    /// Reads run formatting (of a run or a style): null when the property is not set.
    /// </summary>
    public static class RunPropertiesHelper
    {
        public static bool? GetOnOffValue<T>(OpenXmlElement properties) where T : OnOffType
        {
            var value = properties?.GetFirstChild<T>();
            if (value == null)
            {
                return null;
            }

            return value.Val == null || value.Val.Value;
        }

        public static bool? GetUnderlineValue(OpenXmlElement properties)
        {
            var underline = properties?.GetFirstChild<Underline>();
            if (underline == null)
            {
                return null;
            }

            return underline.Val == null || underline.Val.Value != UnderlineValues.None;
        }
    }

    /// <summary>
    /// Reads the run formatting of a paragraph (its paragraph mark).
    /// </summary>
    public static class ParagraphPropertiesHelper
    {
        public static bool? GetOnOffValue<T>(ParagraphProperties properties) where T : OnOffType
        {
            return RunPropertiesHelper.GetOnOffValue<T>(properties?.ParagraphMarkRunProperties);
        }

        public static bool? GetUnderlineValue(ParagraphProperties properties)
        {
            return RunPropertiesHelper.GetUnderlineValue(properties?.ParagraphMarkRunProperties);
        }
    }

    public static class RunHelper
    {
        /// <summary>
        /// A run marked hidden (vanish).
        /// </summary>
        public static bool IsInvisible(this Run run)
        {
            return RunPropertiesHelper.GetOnOffValue<Vanish>(run.RunProperties) == true;
        }
    }
}
