/*
 * Base class for schedulable tasks. It holds a task ID, a status string and a memo, with both
 * strings starting empty, and requires each subclass to supply Work and Stop. The ID comes from
 * the constructor or from the TaskID property.
 */
namespace Rennonor.BrivoVan.ReportCollectorService
{
    public abstract class AbstractTask
    {
        protected long _TaskID;

        public AbstractTask(){}

        public long TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }

        public abstract void Work();

        public abstract void Stop();

        protected string _Status = "";

        protected string _TaskMemo = "";

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public AbstractTask(long taskID)
        {
            _TaskID = taskID;
        }

        public string TaskMemo
        {
            get { return _TaskMemo; }
            set { _TaskMemo = value; }
        }

    }
}
