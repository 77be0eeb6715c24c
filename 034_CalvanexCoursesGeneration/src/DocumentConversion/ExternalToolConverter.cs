/*
 * Converts a document by running an external program with the source and target paths as quoted
 * arguments. The source is first copied to a temporary file so the tool works on the copy. The
 * tool is run until the target file appears, and the copy is then deleted, with retries while
 * deletion fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Calvanex.Courses.Generation.Generators.Course;

namespace Calvanex.Courses.Generation.DocumentConversion
{
    public class ExternalToolConverter : IDocumentConverter
    {
        public int Retries { get; set; }

        public string ToolPath { get; set; }

        public ExternalToolConverter(string toolPath)
        {
            // Retries limits only the cleanup loop; the conversion loop has its own limit of 10.
            this.Retries = 10;

            this.ToolPath = toolPath;
        }
        public bool Convert(string fromDocument, string toDocument)
        {
            if(!File.Exists(fromDocument))
                return false;
            var tempCopy = TempFileHelper.GetTempFileName(System.IO.Path.GetExtension(fromDocument));
            try
            {
                File.Copy(fromDocument, tempCopy);
                int i = 0;
                var fileInfo = new FileInfo(tempCopy);
                // If the target already exists, the tool never runs and Convert returns true. Each
                // run counts as one attempt, whether it finished or threw, and a failed start
                // waits 300 ms, so at most 10 runs happen.
                while(!File.Exists(toDocument) && i < 10)
                {
                    try
                    {
                        var procInfo = new ProcessStartInfo(ToolPath, string.Format("\"{0}\" \"{1}\"", tempCopy, toDocument))
                            {
                                CreateNoWindow = true,
                                UseShellExecute = false,
                                RedirectStandardOutput = true
                            };

                        using(var proc = Process.Start(procInfo))
                        {
                            // All redirected output is read before WaitForExit, so the tool cannot
                            // block on a full output pipe.
                            proc.StandardOutput.ReadToEnd();
                            proc.WaitForExit();
                        }
                        i++;
                    }
                    catch 
                    {
                        Thread.Sleep(300);
                        i++;
                    }
                }
            }
            finally
            {
                int i = 0;
                var fileInfo = new FileInfo(tempCopy);
                while(File.Exists(tempCopy) && i < Retries)
                {
                    try
                    {
                        // Clears the read-only flag that the copy may have taken from the source,
                        // because File.Delete throws on a read-only file.
                        File.SetAttributes(tempCopy, fileInfo.Attributes & ~System.IO.FileAttributes.ReadOnly);
                        File.Delete(tempCopy);
                    }
                    catch
                    {
                        // Only a failed delete counts toward Retries; a successful delete ends the
                        // loop because the file no longer exists.
                        Thread.Sleep(300);
                        i++;
                    }
                }
            }
            return File.Exists(toDocument);
        }
    }
}
