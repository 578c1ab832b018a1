/*
 * Base class for worker threads. A subclass supplies run, and start wraps it in a Thread on the
 * first call and starts it; because the same Thread object is reused, start must be called only
 * once per instance. A static counter shared by every subclass is changed and read only under a
 * lock on this type.
 */
using System.Threading;

namespace Rennonor.BrivoVan.ReportCollectorService
{
    public abstract class AbstractThread
    {
        private Thread thread = null;

        public abstract void run();

        private static int count = 0;

        protected static void increment()
        {
            lock (typeof(AbstractThread))
            {
                count++;
            }
        }

        protected static void decrease()
        {
            lock (typeof(AbstractThread))
            {
                count--;
            }
        }

        private static int getCount()
        {
            lock (typeof(AbstractThread))
            {
                return count;
            }
        }

        public void start()
        {
            if(thread == null)
                thread = new Thread(run);
            thread.Start();
        }
    }
}
