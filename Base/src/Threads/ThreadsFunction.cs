using System.Collections.Generic;

namespace Base.Threads
{
    /// <summary>
    /// 线程里对每个 ID 执行的方法，返回是否成功
    /// </summary>
    public delegate bool ThreadsFunction(object id, Dictionary<string, object> otherMessage);
}
