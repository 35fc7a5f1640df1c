using System;

namespace ccToDoUtilityClass
{
    /// <summary>
    /// One task as the forms and the controller pass it around. taskId and refer are the
    /// "a-b-c-d" form of the store's ids; "0-0-0-0" is no task.
    /// </summary>
    public class Data
    {
        public string what;
        public string who;
        public DateTime when;
        public bool done;
        public string notes;
        public string tags;
        public string taskId;
        public string refer;
    }
}
