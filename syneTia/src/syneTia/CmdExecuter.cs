/*
 * Starts external programs with a hidden window and redirected streams, and opens paths through
 * explorer.exe. One runner returns the whole standard output as text. The other hands back a
 * reader over it. RunCmdScriptAsync runs RunCmdScript on a BackgroundWorker and passes its reader
 * to a callback, so the background path uses the same start and wait steps. The command runners
 * log any failure to the console and rethrow it, while the explorer helpers log it and swallow it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace syneTia
{
    public static class CmdExecuter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StreamReader RunCmdScript(string cmdName, string param)
        {
            try
            {
                // Shell execution is off because stream redirection requires it; input, output and
                // error are all redirected and no console window appears.
                var startInfo = new ProcessStartInfo
                {
                    FileName = cmdName,
                    Arguments = param,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                StreamReader output = null;
                using (var process = Process.Start(startInfo))
                {
                    if (process != null)
                    {
                        // The output's bytes are read to the end before the wait, as in RunCmd,
                        // and the error stream is drained, so the child cannot block on a full
                        // pipe; the reader returned reads those bytes. output stays null when
                        // Process.Start returns null.
                        process.BeginErrorReadLine();
                        var buffer = new MemoryStream();
                        process.StandardOutput.BaseStream.CopyTo(buffer);
                        buffer.Position = 0;
                        output = new StreamReader(buffer, process.StandardOutput.CurrentEncoding);
                        process.WaitForExit();
                        process.Close();
                    }
                }
                return output;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // A bare throw rethrows the same exception and keeps its original stack trace for
                // the caller.
                throw;
            }
        } 
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RunCmd(string cmdName, string param)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = cmdName,
                    Arguments = param,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                String output = "";
                using (var process = Process.Start(startInfo))
                {
                    if (process != null)
                    {
                        // Output is read to the end before the wait, and the error stream is
                        // drained meanwhile, so the child cannot block on a full pipe while this
                        // thread waits for it to exit; an empty string is returned if no process
                        // was started.
                        process.BeginErrorReadLine();
                        output = process.StandardOutput.ReadToEnd(); 
                        process.WaitForExit();
                        process.Close();
                    }
                }
                return output;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenPathAndSelectFile(string fileName)
        {
            try
            {
                // The /select switch makes explorer open the containing folder with the file
                // highlighted; errors are only logged, so the caller never sees a failure.
                Process.Start(new ProcessStartInfo("explorer.exe", "/select, " + fileName));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenFile(string fileName)
        {
            try
            {
                Process.Start(new ProcessStartInfo("explorer.exe", fileName));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunCmdScriptAsync(string cmdName, string param, RunCmdScriptHandler handler)
        {
            var worker = new BackgroundWorker();
            // DoWork runs on a thread-pool thread, so waiting for the command does not block the
            // caller.
            worker.DoWork += (work, ee) =>
            {
                ee.Result = RunCmdScript(cmdName, param);
            };
            worker.RunWorkerCompleted += (work, ee) =>
            {
                // The callback gets null unless the result is exactly a StreamReader, also when
                // the command failed to start; a null handler is simply skipped.
                if (ee.Error != null || ee.Result == null || ee.Result.GetType() != typeof(StreamReader))
                {
                    handler?.Invoke(null);
                    return;
                }
                handler?.Invoke((StreamReader) ee.Result);
            };
            
            worker.RunWorkerAsync();
            
        }

        /// <summary>
        /// Callback for RunCmdScriptAsync; it receives the output reader or null.
        /// </summary>
        public delegate void RunCmdScriptHandler(StreamReader streamReader);
    }
}
