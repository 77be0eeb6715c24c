/*
 * Turns .rtf or .docx files into a new .docx at a temporary path. Two replaceable converters are
 * created on first use: RTF goes through an external tool, and DOCX is simply copied. FromAny
 * chooses by extension and returns the temporary path the converter wrote to.
 */
using System;
using System.IO;
using System.Text;

namespace Calvanex.Courses.Generation.DocumentConversion
{
    public static class ConvertToDocx
    {
        private static IDocumentConverter _rtfToDocxConverter;
        private static IDocumentConverter _docxToDocxConverter;

        public static IDocumentConverter RtfToDocxConverter
        {
            get
            {
                if (_rtfToDocxConverter == null)
                {
                    _rtfToDocxConverter = new ExternalToolConverter(Path.Combine("tools", "RtfToWordInterop.exe"));
                }
                return _rtfToDocxConverter;
            }
            set
            {
                // Null is refused rather than taken as a request to fall back to the default.
                if(value == null)
                    throw new InvalidOperationException("Can't set RtfToDocxConverter to null");
                _rtfToDocxConverter = value;
            }
        }

        public static IDocumentConverter DocxToDocxConverter
        {
            get
            {
                if (_docxToDocxConverter == null)
                {
                    _docxToDocxConverter = new CopyConverter();
                }
                return _docxToDocxConverter;
            }
            set
            {
                if (value == null)
                    throw new InvalidOperationException("Can't set DocxToDocxConverter to null");
                _docxToDocxConverter = value;
            }
        }

        public static string FromRtf(string path)
        {
            var file = TempFileHelper.GetTempFileName(".docx");
            // The converter's boolean result is not checked, so this path is returned whether or
            // not the conversion succeeded; callers must check that the file exists.
            RtfToDocxConverter.Convert(path, file);
            return file;
        }

        public static string FromDocx(string path)
        {
            var file = TempFileHelper.GetTempFileName(".docx");
            DocxToDocxConverter.Convert(path, file);
            return file;
        }

        public static string FromAny(string path)
        {
            // The extension check is case-sensitive, so "a.RTF" gives null, as does any other
            // extension.
            if (path.EndsWith(".rtf")) return FromRtf(path);
            if (path.EndsWith(".docx")) return FromDocx(path);
            return null;
        }
    }
}
