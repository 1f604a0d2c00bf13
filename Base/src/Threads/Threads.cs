/*
 * Runs a user function over a list of items with a fixed number of worker slots, each handling one
 * item at a time. Pending item indexes wait in OldIDIndex. Run starts up to Max threads. Each
 * finishing thread calls MainFun through ThreadsRunFunction. On success MainFun takes the next
 * pending index; on failure it retries the same index until its error count passes ErrorCount. A
 * slot whose next index is -1 is not restarted, so work stops once every slot finds the queue
 * empty. Run does not wait, and all threads are background threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Base.Threads
{
    /// <summary>
    /// 通用多线程类
    /// </summary>
    public class Threads
    {
        /// <summary>
        /// Maps a slot number, 0 to Max-1, to the thread now running in it. A finished slot's entry
        /// is replaced.
        /// </summary>
        private Dictionary<int, Thread> ThreadList = new Dictionary<int, Thread>();
        /// <summary>
        /// Items handed to the user function. Threads only index into it.
        /// </summary>
        private List<object> IDList = new List<object>();
        /// <summary>
        /// Indexes not yet started, taken from the front under a lock.
        /// </summary>
        private List<int> OldIDIndex = new List<int>();
        /// <summary>
        /// Failure count per item index, kept only while that item is being retried.
        /// </summary>
        private Dictionary<int, int> ErrorNum = new Dictionary<int, int>();

        /// <summary>
        /// Failures beyond this count drop an item.
        /// </summary>
        private int ErrorCount = 3;
        private Dictionary<string, object> OtherMessage = new Dictionary<string, object>();
        private ThreadsFunction UserFun = null;

        /// <summary>
        /// 线程启动函数
        /// </summary>
        /// <param name="Max">线程数</param>
        /// <param name="IDList">ID列表</param>
        /// <param name="UserFun">自定义运行函数</param>
        public void Run(int Max, List<object> IDList, Dictionary<string, object> OtherMessage, ThreadsFunction UserFun)
        {
            // A Max of zero or less, or a null function, makes Run do nothing.
            if (Max > 0 && UserFun != null)
            {
                this.UserFun = UserFun;
                this.IDList = IDList;
                this.OtherMessage = OtherMessage;

                // Caps the thread count at the item count, so 2 items with Max 5 start 2 threads.
                if (this.IDList.Count < Max)
                    Max = this.IDList.Count;

                // Every index is queued first. The loop below pulls each slot's starting index
                // from the front of the queue.
                for (int I = 0; I < this.IDList.Count; I++)
                {
                    OldIDIndex.Add(I);
                }

                for (int J = 0; J < Max; J++)
                {
                    ThreadsRunFunction TRFun = new ThreadsRunFunction();
                    TRFun.ThreadKey = J;
                    TRFun.ID_index = J;
                    TRFun.IDList = this.IDList;
                    TRFun.UserFun = this.UserFun;
                    TRFun.MainFun = MainFun;
                    TRFun.OtherMessage = this.OtherMessage;

                    // Threads already started may drain the queue while this loop runs. The index
                    // is therefore taken under the lock, and the loop stops if none is left.
                    lock (OldIDIndex)
                    {
                        if (OldIDIndex.Count == 0)
                            break;
                        TRFun.ID_index = OldIDIndex[0];
                        OldIDIndex.RemoveAt(0);
                    }
                    lock (ThreadList)
                    {
                        ThreadList.Add(J, new Thread(new ThreadStart(TRFun.Main)));
                        ThreadList[J].IsBackground = true;
                        ThreadList[J].Start();
                    }
                }
            }
        }

        /// <summary>
        /// 线程状态完成通知函数
        /// </summary>
        public delegate void MainRunThread(int ThreadKey, int ID_index, Boolean Run);
        /// <summary>
        /// Runs on the finishing worker's own thread and starts that slot's replacement thread
        /// before returning.
        /// </summary>
        private void MainFun(int ThreadKey, int ID_index, Boolean Run)
        {
            int New_ID_index = -1;
            //选中执行完毕的线程
            if (Run)
            {
                lock (OldIDIndex)
                {
                    if (OldIDIndex.Count > 0)
                    {
                        New_ID_index = OldIDIndex[0];
                        OldIDIndex.RemoveAt(0);
                    }
                }
            }
            else
            {
                lock (ErrorNum)
                {
                    if (ErrorNum.ContainsKey(ID_index))
                    {
                        // Counts are checked before they are incremented, so an item runs 5 times
                        // in all. The first failure records 1, counts 1 to 4 each allow a retry,
                        // and a fifth failure finds 4 > 3 and drops the item.
                        if (ErrorNum[ID_index] > ErrorCount)
                        {
                            // Dropping the item frees this slot for the next queued index.
                            ErrorNum.Remove(ID_index);
                            // OldIDIndex is locked inside ErrorNum here, the only place both locks
                            // are held.
                            lock (OldIDIndex)
                            {
                                if (OldIDIndex.Count > 0)
                                {
                                    New_ID_index = OldIDIndex[0];
                                    OldIDIndex.RemoveAt(0);
                                }
                            }
                        }
                        else
                        {
                            ErrorNum[ID_index]++;
                            New_ID_index = ID_index;
                        }
                    }
                    else
                    {
                        ErrorNum.Add(ID_index, 1);
                        New_ID_index = ID_index;
                    }
                }
            }

            //如果新的ID号非-1,运行新的线程
            if (New_ID_index != -1)
            {
                ThreadsRunFunction TRFun = new ThreadsRunFunction();
                TRFun.ThreadKey = ThreadKey;
                TRFun.ID_index = New_ID_index;
                TRFun.IDList = IDList;
                TRFun.UserFun = UserFun;
                TRFun.MainFun = MainFun;
                TRFun.OtherMessage = OtherMessage;

                lock (ThreadList)
                {
                    // Overwrites the slot's entry with the new thread. The finished thread is not
                    // joined.
                    ThreadList[ThreadKey] = new Thread(new ThreadStart(TRFun.Main));
                    ThreadList[ThreadKey].IsBackground = true;
                    ThreadList[ThreadKey].Start();
                }
            }
        }
    }
}
