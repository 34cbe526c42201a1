/*
 * Runs the given delegate once on a thread-pool thread through a new BackgroundWorker, and returns
 * at once without waiting for it or reporting its outcome.
 */
namespace GalriVia.Async
{
    public class AsyncTask
    {
        /// <summary>
        /// 异步运行指定对象
        /// </summary>
        /// <param name="callback">异步委托</param>
        public static void StartAsyncByBackgroundWorker(AsyncHandler callback)
        {
            System.ComponentModel.BackgroundWorker bk = new System.ComponentModel.BackgroundWorker();
            bk.DoWork += (s1, e1) => {
                callback.Invoke();
                return;
            };
            bk.RunWorkerAsync();
        }
    }
}
