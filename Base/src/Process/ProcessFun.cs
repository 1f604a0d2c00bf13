/*
 * Wraps System.Diagnostics.Process to kill a process by id, read the current process id, find
 * processes by name and executable folder, and start external programs. The static helpers share
 * no state. RunExe is an instance method. When told to wait, it gathers the child's standard-error
 * lines into the instance Message field through an event handler and returns that text. On any
 * start failure it stores the exception message there instead. Message is never cleared, so error
 * lines build up across RunExe calls on one instance until a failure overwrites the field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace Base.Process
{
    /// <summary>
    /// 进程相关处理方法
    /// </summary>
    public class ProcessFun
    {
        /// <summary>
        /// Holds error output and failure text from RunExe. Every RunExe call on this instance
        /// shares it.
        /// </summary>
        public String Message = "";
        /// <summary>
        /// 释放进程
        /// </summary>
        /// <param name="Pid">进程ID</param>
        public static void Kill(int Pid)
        {
#pragma warning disable CS0168 // 声明了变量“ex”，但从未使用过
            // GetProcessById throws ArgumentException when no process has that id, so an id that
            // has already exited is ignored. Other exceptions, such as one from Kill, still
            // propagate.
            try
            {
                System.Diagnostics.Process process;
                process = System.Diagnostics.Process.GetProcessById(Pid);
                if (process != null)
                {
                    process.Kill();
                }
            }
            catch (ArgumentException ex)
            {

            }
#pragma warning restore CS0168 // 声明了变量“ex”，但从未使用过
        }

        /// <summary>
        /// 获取当前进程ID
        /// </summary>
        /// <returns></returns>
        public static int getProcessID()
        {
            // Returns this process's id, or 0 if no process object is obtained.
            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            int Pid=0;
            if (process != null)
            {
                Pid= process.Id;
            }

            return Pid;
        }



        /// <summary>
        /// 获取进程(需要对全局操作系统有权限)
        /// </summary>
        /// <param name="ProcessName">进程名称</param>
        /// <param name="WorkPath">进程所在目录</param>
        /// <returns></returns>
        public static int getRuningProcess(string ProcessName, string WorkPath)
        {
            List<String> PID = new List<string>();
            // Passes a throwaway list, so callers that want only the count need not supply one.
            return getRuningProcess(ProcessName, WorkPath, ref PID);
        }

        /// <summary>
        /// 获取进程(需要对全局操作系统有权限)
        /// </summary>
        /// <param name="ProcessName">进程名称</param>
        /// <param name="WorkPath">进程所在目录</param>
        /// <param name="PID">返回进程PID</param>
        /// <returns></returns>
        public static int getRuningProcess(string ProcessName, string WorkPath, ref List<String> PID)
        {
            // Forward slashes become backslashes so the folder can match Windows module paths. The
            // match is a case-insensitive substring test against the executable's full path.
            WorkPath = WorkPath.Replace("/", "\\");
            System.Diagnostics.Process[] Processar = System.Diagnostics.Process.GetProcesses();
            int ActiveCount = 0;
            foreach (System.Diagnostics.Process p in Processar)
            {
                // The name must match exactly and with case. Reading MainModule of a process this
                // account cannot inspect throws, which is why broad rights are needed; such an
                // exception ends the whole scan.
                if (p.ProcessName.Equals(ProcessName) && p.MainModule.FileName.IndexOf(WorkPath, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // Ids are appended to the caller's list, so existing entries stay. The return
                    // value counts only this call's matches.
                    PID.Add(p.Id.ToString());
                    ActiveCount++;
                }
            }
            Processar = null;
            return ActiveCount;
        }

        /// <summary>
        /// Returns the names of all running processes, repeated when several share a name.
        /// </summary>
        public static List<String> getRuningProcess()
        {
            System.Diagnostics.Process[] Processar = System.Diagnostics.Process.GetProcesses();
            List<String> PName = new List<string>();
            foreach (System.Diagnostics.Process p in Processar)
            {
                PName.Add(p.ProcessName);
            }
            Processar = null;
            return PName;
        }

        /// <summary>
        /// 执行某个程序
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileAction"></param>
        public void RunExe(string FilePath, string FileAction)
        {
            // Starts without waiting and discards the returned message.
            RunExe(FilePath, FileAction, false);
        }

        /// <summary>
        /// 执行某个程序
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileAction"></param>
        /// <param name="distance">是否等待执行结束</param>
        public String RunExe(string FilePath, string FileAction, Boolean distance)
        {
            // UseShellExecute must be false for the stream redirection used in the waiting branch.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            try
            {
                p.StartInfo.FileName = FilePath;
                p.StartInfo.Arguments = FileAction;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                
                if (distance)
                {
                    p.StartInfo.RedirectStandardError = true;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);
                    p.ErrorDataReceived += new DataReceivedEventHandler(p_ErrorDataReceived);

                    p.Start();
                    // The async reads begin after Start and before WaitForExit, so the child
                    // cannot block on a full pipe while this thread waits.
                    p.BeginErrorReadLine();
                    p.BeginOutputReadLine();
                    // WaitForExit with no timeout blocks until the child exits. Standard-output
                    // lines reach an empty handler and are dropped.
                    p.WaitForExit();

                    
                }
                else
                {
                    // Without waiting, the finally block closes and disposes the process object
                    // right after Start. The child keeps running on its own.
                    p.StartInfo.RedirectStandardOutput = false;
                    p.StartInfo.RedirectStandardError = false;
                    p.Start();
                }
            }
            catch (Exception ex)
            {
                // Kill on a process that never started throws, so it has its own try.
                try{ p.Kill(); } catch (Exception) { }
                Message = ex.Message;
                Error.Error.WriteError(ex);
            }
            finally
            {
                p.Close();
                p.Dispose();
                GC.Collect();
            }
            return Message;
        }

        /// <summary>
        /// Runs once per error line. Empty lines and the null that marks end of stream are skipped.
        /// </summary>
        void p_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                Message += e.Data + "\r\n";
                Error.Error.WriteError(e.Data);
            }
        }

        void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

    }
}
