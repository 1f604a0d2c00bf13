/*
 * Carries one item's context into a worker thread. Main calls the user function on
 * IDList[ID_index] with the shared extra data and treats any exception as a failure. It then
 * reports the slot, index and result back through MainFun, which decides what that slot runs next.
 */
using System;
using System.Collections.Generic;

namespace Base.Threads
{
    public class ThreadsRunFunction
    {
        public int ThreadKey = 0;
        public List<object> IDList;
        public int ID_index = 0;
        public Dictionary<string, object> OtherMessage = new Dictionary<string, object>();
        public ThreadsFunction UserFun = null;
        public Threads.MainRunThread MainFun = null;

        public void Main()
        {
            if (UserFun != null)
            {
                Boolean Result = false;

                try
                {
                    Result = UserFun(IDList[ID_index],OtherMessage);
                }
                catch (Exception) { }

                if (MainFun != null)
                    MainFun(ThreadKey, ID_index, Result);
            }
        }
    }
}
