/*
 * Wraps the native ccTodoLib task store in a managed class that works with string task ids and
 * Data objects. The constructor turns the database name into a path under the application-data
 * folder, stores it and the user name as NUL-terminated UTF-8 bytes, and passes both to every
 * native call. Task ids cross the boundary as a 16-byte TaskId of four uints, and callers see them
 * as "a-b-c-d" strings through StringToTaskId and TaskIdToString. Query methods get native
 * handles, read them with getter functions and release them with the matching free function. Most
 * add, update and delete methods throw on a nonzero native result, while Import and
 * ContainsContext return it as a bool.
 */
#pragma warning disable 0169

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using ccToDoUtilityClass;

namespace ccToDoProxy {

    /// <summary>
    /// Laid out as four consecutive 32-bit unsigned fields in a fixed 16-byte block, in the order
    /// a, b, c, d. Native functions read ids from this block or write them into it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public class TaskId {
        public uint a;
        public uint b;
        public uint c;
        public uint d;
    }

    /// <summary>
    /// Managed mirror of a Data object in which the string ids have already been parsed into TaskId
    /// values by DataToTaskData.
    /// </summary>
    public class TaskData {
        public string what;
        public string who;
        public DateTime when;
        public bool done;
        public string notes;
        /// <summary>
        /// Stays null when the source Data has no taskId, because DataToTaskData only parses a
        /// non-null id.
        /// </summary>
        public TaskId taskId;
        public TaskId refer;
        public string tags;
    }

    /// <summary>
    /// An instance is bound to one database path and one user for its lifetime. It holds no native
    /// handle between calls; each call names the database and user again through the stored byte
    /// arrays.
    /// </summary>
    public class ccToDoBL {

        /// <summary>
        /// Full database path as NUL-terminated UTF-8, set once in the constructor.
        /// </summary>
        private byte[] m_dbname;
        /// <summary>
        /// User name as NUL-terminated UTF-8, set once in the constructor and passed with m_dbname
        /// on each call.
        /// </summary>
        private byte[] m_username;

        /// <summary>
        /// Every import uses the cdecl convention and takes text as raw byte arrays, so the callers
        /// add the terminating NUL themselves.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_InitDb(byte[] dbname);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_AddUserEmail(byte[] dbname, byte[] username, byte[] user_email);

        /// <summary>
        /// Takes the known id as input and writes the related id into the second block, which the
        /// caller reads after the call.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetFollowupTaskFor(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId id, [MarshalAs(UnmanagedType.LPStruct)] TaskId referred);

        /// <summary>
        /// The new task's id is written into idbuffer, and AddTask reads it after a zero result.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_AddTask(byte[] dbname, byte[] username, byte[] what, int year, int month, int day, byte[] notes, byte[] who, [MarshalAs(UnmanagedType.LPStruct)] TaskId idbuffer);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_AddTaskWithTag(byte[] dbname, byte[] username, byte[] what, int year, int month, int day, byte[] notes, byte[] who, [MarshalAs(UnmanagedType.LPStruct)] TaskId idbuffer, byte[] tags);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_AddFollowupTaskFor(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_AddFollowupTaskWithTag(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid);
        
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_DeleteTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_UpdateDateOnTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid, int year, int month, int day);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_UpdateWhatOnTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid, byte[] what);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_UpdateWhoOnTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid, byte[] who);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_UpdateNotesOnTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid, byte[] notes);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_UpdateTagsOnTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid, byte[] tags);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_UpdateReferOnTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid, [MarshalAs(UnmanagedType.LPStruct)] TaskId new_refer);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_SetTaskDone(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_SetTaskToDo(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid);


        /// <summary>
        /// Returns an opaque result set, read with GetNumTaskIds and GetTaskIdFromResults and then
        /// released with FreeTaskResults.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern IntPtr ccToDo_GetTaskIds(byte[] dbname, byte[] username, int year, int month, int day, int done);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr ccToDo_GetTaskIdsForTag(byte[] dbname, byte[] username, int year, int month, int day, int done, byte[] tag);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetNumTaskIds(IntPtr results);

        /// <summary>
        /// Copies the id at the given index into idbuffer and returns 0 on success.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetTaskIdFromResults(IntPtr results, int index, [MarshalAs(UnmanagedType.LPStruct)] TaskId idbuffer);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern void ccToDo_FreeTaskResults(IntPtr results);


        /// <summary>
        /// Returns an opaque record for one task, or a zero pointer; the getters below read it
        /// until FreeTaskData releases it.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern IntPtr ccToDo_GetDataForTask(byte[] dbname, byte[] username, [MarshalAs(UnmanagedType.LPStruct)] TaskId tid);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern void ccToDo_FreeTaskData(IntPtr data);

        /// <summary>
        /// Each text field is read in two steps: the Get...Length call sizes the managed buffer,
        /// and the matching getter fills it.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetWhatLength(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetWhat(IntPtr data, byte[] what, int bufferLength);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetNotesLength(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_GetNotes(IntPtr data, byte[] notes, int bufferLength);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_GetTagsLength(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_GetTags(IntPtr data, byte[] tags, int bufferLength);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetWhoLength(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetWho(IntPtr data, byte[] who, int bufferLength);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetYear(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetMonth(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetDay(IntPtr data);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_IsTaskDone(IntPtr data);

        /// <summary>
        /// Writes the referenced task's id into idbuffer; GetTaskInfo treats only a result of 0 as
        /// a valid reference.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetRefer(IntPtr data, [MarshalAs(UnmanagedType.LPStruct)] TaskId idbuffer);

        /// <summary>
        /// Fills a caller-sized buffer whose capacity is passed as bufferLength.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int ccToDo_GetTagsForDate(byte[] dbname, byte[] username, int year, int month, int day, byte[] tags, int bufferLength);

        /// <summary>
        /// Receives only a buffer, with no length, so the caller's fixed buffer size is all that
        /// bounds the copy.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_GetHead(byte[] dbname, byte[] username, byte[] buffer);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_ContainsContext(byte[] dbname, byte[] username, byte[] context);

        /// <summary>
        /// On success, res receives a native string object that must be measured, copied and freed
        /// with the VarString functions below.
        /// </summary>
        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_Export(byte[] dbname, byte[] username,
                                        byte[] gid_from, byte[] gid_to,
                                        out IntPtr res);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_VarStringGetLength(IntPtr str);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_VarStringCopy(IntPtr str, byte[] buffer);

        /// <summary>
        /// EntryPoint binds this managed name to the export named ccToDo_VaraStringFree, so the C#
        /// name and the exported name differ.
        /// </summary>
        [DllImport("ccTodoLib.dll", EntryPoint = "ccToDo_VaraStringFree", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_VarStringFree(IntPtr buffer);

        [DllImport("ccTodoLib.dll", CallingConvention=CallingConvention.Cdecl)]
        static extern int ccToDo_Import(byte[] dbname, byte[] username,
                                        byte[] xmlData);

        /// <summary>
        /// Both name arrays are kept as NUL-terminated UTF-8 so every native call reuses them without
        /// re-encoding. The result of InitDb is not checked, so a failure to open the database
        /// shows up only on later calls.
        /// </summary>
        public ccToDoBL(string databasename, string username)
        {
            m_username = Encoding.UTF8.GetBytes(username + "\0");
            string path = GetUserDatabasePath(databasename);
            m_dbname = Encoding.UTF8.GetBytes(path + "\0");
            ccToDo_InitDb(m_dbname);
        }

        public void AddUserEmail(List<string> emails)
        {
            // Each address is sent as NUL-terminated UTF-8 bytes, in list order.
            foreach (string email in emails) {
                // Stops at the first address the native side rejects, so any earlier addresses in
                // the list stay added.
                if (ccToDo_AddUserEmail(m_dbname, m_username, Encoding.UTF8.GetBytes(email + "\0")) != 0)
                    throw new System.Exception("Failed to add email address: " + email);
            }
        }

        /// <summary>
        /// Parses id, lets the native side fill followedupId, and returns that id as a string; a
        /// nonzero result throws.
        /// </summary>
        public string GetFollowupTaskFor(string id)
        {
            TaskId taskId = StringToTaskId(id);
            TaskId followedupId = new TaskId();
            if (ccToDo_GetFollowupTaskFor(m_dbname, m_username, taskId, followedupId) != 0)
                throw new System.Exception("Failed to get followup task");
            return TaskIdToString(followedupId);
        }

        public string AddTask(Data myData)
        {
            // Converts the Data once so its ids become TaskId values; only the text and date
            // fields are used below.
            TaskData taskData = DataToTaskData(myData);
            TaskId tid = new TaskId();
            // Only the year, month and day of the date are sent. Text fields go as NUL-terminated
            // UTF-8, a null one as an empty string.
            if (ccToDo_AddTask(m_dbname, m_username, Encoding.UTF8.GetBytes(taskData.what + "\0"), taskData.when.Year, taskData.when.Month, taskData.when.Day, Encoding.UTF8.GetBytes(taskData.notes + "\0"), Encoding.UTF8.GetBytes(taskData.who + "\0"), tid) != 0)
                throw new System.Exception("Failed to add task");
            // The id filled in by the native call, for example a=5, b=0, c=12, d=7, comes back as
            // "5-0-12-7".
            return TaskIdToString(tid);
        }

        public string AddTaskWithTag(Data myData)
        {
            TaskData taskData = DataToTaskData(myData);
            TaskId tid = new TaskId();
            // Same as AddTask, with the tags sent the same way.
            if (ccToDo_AddTaskWithTag(m_dbname, m_username, Encoding.UTF8.GetBytes(taskData.what + "\0"), taskData.when.Year, taskData.when.Month, taskData.when.Day, Encoding.UTF8.GetBytes(taskData.notes + "\0"), Encoding.UTF8.GetBytes(taskData.who + "\0"), tid, Encoding.UTF8.GetBytes(taskData.tags + "\0")) != 0)
                throw new System.Exception("Failed to add task");
            return TaskIdToString(tid);

        }

        /// <summary>
        /// Nothing is returned, so a caller that needs the new follow-up id must look it up
        /// separately, for example through GetFollowupTaskFor.
        /// </summary>
        public void AddFollowupTaskFor(string myTid)
        {
            TaskId tid = StringToTaskId(myTid);
            if (ccToDo_AddFollowupTaskFor(m_dbname, m_username, tid) != 0)
                throw new System.Exception("Failed to add followup task");
        }

        /// <summary>
        /// Passes only the parsed id; this wrapper sends no tag text.
        /// </summary>
        public void AddFollowupTaskWithTag(string myTid)
        {
            TaskId tid = StringToTaskId(myTid);
            if (ccToDo_AddFollowupTaskWithTag(m_dbname, m_username, tid) != 0)
                throw new System.Exception("Failed to add followup task");

        }

        /// <summary>
        /// A malformed id string does not throw here; StringToTaskId turns it into an all-zero id
        /// that is still sent.
        /// </summary>
        public void DeleteTask(string myTid)
        {
            TaskId tid = StringToTaskId(myTid);
            if (ccToDo_DeleteTask(m_dbname, m_username, tid) != 0)
                throw new System.Exception("Failed to delete task");
        }

        public void UpdateTaskWhat(string tid, string what)
        {
            TaskId taskId = StringToTaskId(tid);
            if (ccToDo_UpdateWhatOnTask(m_dbname, m_username, taskId, Encoding.UTF8.GetBytes(what + "\0")) != 0)
                throw new System.Exception("Failed to update what on task");
        }

        /// <summary>
        /// The time of day in when is dropped; only year, month and day reach the native call.
        /// </summary>
        public void UpdateTaskWhen(string tid, DateTime when)
        {
            TaskId taskId = StringToTaskId(tid);
            if (ccToDo_UpdateDateOnTask(m_dbname, m_username, taskId, when.Year, when.Month, when.Day) != 0)
                throw new System.Exception("Failed to update date on task");
        }

        /// <summary>
        /// Only taskId and who are used from myData. The id comes from DataToTaskData, so it is
        /// null when myData.taskId is null.
        /// </summary>
        public void UpdateTaskWho(Data myData)
        {
            TaskData taskData = DataToTaskData(myData);
            if (ccToDo_UpdateWhoOnTask(m_dbname, m_username, taskData.taskId, Encoding.UTF8.GetBytes(taskData.who + "\0")) != 0)
                throw new System.Exception("Failed to update who on task");
        }

        public void UpdateTaskNotes(string tid, string notes)
        {
            TaskId taskId = StringToTaskId(tid);
            if (ccToDo_UpdateNotesOnTask(m_dbname, m_username, taskId, Encoding.UTF8.GetBytes(notes + "\0")) != 0)
                throw new System.Exception("Failed to update notes on task");
        }

        public void UpdateTaskTags(string tid, string tags)
        {
            TaskId taskId = StringToTaskId(tid);
            if (ccToDo_UpdateTagsOnTask(m_dbname, m_username, taskId, Encoding.UTF8.GetBytes(tags + "\0")) != 0)
                throw new System.Exception("Failed to update tags on task");
        }

        /// <summary>
        /// myData names the task to change through its taskId, and tid is the id it should now
        /// refer to.
        /// </summary>
        public void UpdateRefer(Data myData, string tid)
        {
            TaskData taskData = DataToTaskData(myData);
            TaskId referTaskId = StringToTaskId(tid);
            if (ccToDo_UpdateReferOnTask(m_dbname, m_username, taskData.taskId, referTaskId) != 0)
                throw new System.Exception("Failed to update refer on task");
        }

        /// <summary>
        /// SetTaskDone and SetTaskToDo differ only in the native function they call; both throw on
        /// a nonzero result.
        /// </summary>
        public void SetTaskDone(string tid)
        {
            TaskId taskId = StringToTaskId(tid);
            if (ccToDo_SetTaskDone(m_dbname, m_username, taskId) != 0)
                throw new System.Exception("Failed to set task to done");
        }

        public void SetTaskToDo(string tid)
        {
            TaskId taskId = StringToTaskId(tid);
            if (ccToDo_SetTaskToDo(m_dbname, m_username, taskId) != 0)
                throw new System.Exception("Failed to set task to todo");
        }

        /// <summary>
        /// Returns the ids for one day and done state in the order of the native result set, or an
        /// empty list when the native call returns a zero pointer.
        /// </summary>
        public List<string> GetTasks(DateTime when, bool done)
        {
            List<string> result = new List<string>();
            // The native flag is an int, so true becomes 1 and false becomes 0.
            int int_done = (done ? 1 : 0);
            IntPtr res = ccToDo_GetTaskIds(m_dbname, m_username, when.Year, when.Month, when.Day, int_done);
            // A zero pointer means no result set, so there is nothing to read or free.
            if (res != IntPtr.Zero) {
                int num = ccToDo_GetNumTaskIds(res);
                for (int i = 0; i < num; i++) {
                    TaskId tid = new TaskId();
                    // An entry whose fetch returns nonzero is skipped without an error, so the
                    // list can be shorter than num.
                    if (ccToDo_GetTaskIdFromResults(res, i, tid) == 0)
                        result.Add(TaskIdToString(tid));
                }
                // Released only after every entry has been copied into managed strings, since the
                // ids are read out of this set.
                ccToDo_FreeTaskResults(res);
            }
            return result;
        }

        /// <summary>
        /// Same flow as GetTasks, with the tag sent as NUL-terminated UTF-8 to narrow the set.
        /// </summary>
        public List<string> GetTasksForTag(DateTime when, bool done, string tag)
        {
            List<string> result = new List<string>();
            int int_done = (done ? 1 : 0);
            IntPtr res = ccToDo_GetTaskIdsForTag(m_dbname, m_username, when.Year, when.Month, when.Day, int_done, Encoding.UTF8.GetBytes(tag + "\0"));
            if (res != IntPtr.Zero) {
                int num = ccToDo_GetNumTaskIds(res);
                for (int i = 0; i < num; i++) {
                    TaskId tid = new TaskId();
                    if (ccToDo_GetTaskIdFromResults(res, i, tid) == 0)
                        result.Add(TaskIdToString(tid));
                }
                ccToDo_FreeTaskResults(res);
            }
            return result;
        }

        /// <summary>
        /// Returns null when the native side has no record for the id; otherwise it copies every
        /// field into a new Data and frees the native record.
        /// </summary>
        public Data GetTaskInfo(string myId)
        {
            TaskId taskId = StringToTaskId(myId);
            // The record must be freed with ccToDo_FreeTaskData once all fields are read, which
            // happens at the end of the else branch.
            IntPtr infoPtr = ccToDo_GetDataForTask(m_dbname, m_username, taskId);
            Data taskData = new Data();
            if (infoPtr == IntPtr.Zero) {
                taskData = null;
            } else {
                TaskId refer_tid = new TaskId();
                // Each buffer is sized by the native length call before the matching getter copies
                // into it, so the two calls must refer to the same record.
                byte[] whatBuffer = new byte[ccToDo_GetWhatLength(infoPtr)];
                byte[] notesBuffer = new byte[ccToDo_GetNotesLength(infoPtr)];
                byte[] whoBuffer = new byte[ccToDo_GetWhoLength(infoPtr)];
                byte[] tagsBuffer = new byte[ccToDo_GetTagsLength(infoPtr)];

                // The getters' return values are not checked; a buffer the getter leaves unfilled
                // decodes to NULs and trims to an empty string.
                ccToDo_GetWhat(infoPtr, whatBuffer, whatBuffer.Length);
                ccToDo_GetNotes(infoPtr, notesBuffer, notesBuffer.Length);
                ccToDo_GetWho(infoPtr, whoBuffer, whoBuffer.Length);
                ccToDo_GetTags(infoPtr, tagsBuffer, tagsBuffer.Length);

                // Trimming removes NUL padding and spaces at both ends only: a 10-byte buffer
                // holding "call" and six NULs yields "call", and leading or trailing spaces in the
                // stored text are also lost.
                taskData.what = (Encoding.UTF8.GetString(whatBuffer)).Trim(new char[2] {'\0', ' '});
                // Built from the three native date parts; the DateTime constructor throws if they
                // do not form a valid date.
                taskData.when = new DateTime(ccToDo_GetYear(infoPtr), ccToDo_GetMonth(infoPtr), ccToDo_GetDay(infoPtr));
                // Only a native value of exactly 1 counts as done; any other value reads as not
                // done.
                taskData.done = ccToDo_IsTaskDone(infoPtr) == 1;
                taskData.tags = (Encoding.UTF8.GetString(tagsBuffer)).Trim(new char[2] {'\0', ' '});

                taskData.notes = (Encoding.UTF8.GetString(notesBuffer)).Trim(new char[2] { '\0', ' ' });
                taskData.who = (Encoding.UTF8.GetString(whoBuffer)).Trim(new char[2] { '\0', ' ' });
                // When the native side reports no reference, refer is set to the string form of a
                // fresh TaskId, "0-0-0-0".
                taskData.refer = (ccToDo_GetRefer(infoPtr, refer_tid) == 0) ? TaskIdToString(refer_tid) : TaskIdToString(new TaskId());
                // Rebuilt from the parsed id rather than copied from myId, so "01-2-3-4" comes
                // back as "1-2-3-4".
                taskData.taskId = TaskIdToString(taskId);
                // Freed last, after every getter has read from infoPtr.
                ccToDo_FreeTaskData(infoPtr);
            }

            return taskData;
        }

        /// <summary>
        /// Returns the tags of one day as a single string, throwing on a nonzero native result.
        /// </summary>
        public string GetTagsForDate(DateTime date)
        {
            // Fixed capacity of 3000 bytes; its length is passed so the native call knows how much
            // it may write.
            byte[] tagsBuffer = new byte[3000];
            if (ccToDo_GetTagsForDate(m_dbname, m_username, date.Year, date.Month, date.Day, tagsBuffer, tagsBuffer.Length) != 0)
                throw new System.Exception("Failed to get tags for date");
            // Unused buffer space is NUL, which the trim removes along with edge spaces.
            return (Encoding.UTF8.GetString(tagsBuffer)).Trim(new char[2] { '\0', ' ' });
        }

        /// <summary>
        /// Returns the trimmed head string, or an empty string when the native call fails.
        /// </summary>
        public string GetLocalHead()
        {
            string result = "";
            // Fixed 33-byte buffer; no length goes to the native call, so this size alone bounds
            // what it may write.
            byte[] res     = new byte[33];
            if (ccToDo_GetHead(m_dbname, m_username, res) == 0)
                result = Encoding.UTF8.GetString(res);
            else
                result = null;


            // A failed call left result null, and this maps it to an empty string so callers never
            // get null.
            return (result != null ? result.Trim(new char[2] {'\0', ' '}) : "");
        }

        /// <summary>
        /// Only a native result of 0 gives true; every other code, including errors, gives false.
        /// </summary>
        public bool ContainsContext(string context)
        {
            bool result = false;
            if (ccToDo_ContainsContext(m_dbname, m_username, Encoding.UTF8.GetBytes(context + "\0")) == 0)
                result = true;
            return result;
        }

        /// <summary>
        /// Returns the exported text for the range from to, or an empty string when the call fails
        /// or yields no data.
        /// </summary>
        public string Export(string from, string to)
        {
            string result = "";
            IntPtr xmlData = new IntPtr();
            byte[] gid_from = Encoding.UTF8.GetBytes(from + "\0");
            byte[] gid_to = Encoding.UTF8.GetBytes(to + "\0");
            // xmlData is only set by the native call, so it is read only when that call reports 0.
            if (ccToDo_Export(m_dbname, m_username, gid_from, gid_to, out xmlData) == 0) {
                if (xmlData != IntPtr.Zero) {
                    // The reported length sizes the buffer exactly, and the native string is freed
                    // right after the copy, before decoding.
                    int len = ccToDo_VarStringGetLength(xmlData);
                    byte[] buffer = new byte[len];
                    ccToDo_VarStringCopy(xmlData, buffer);
                    ccToDo_VarStringFree(xmlData);
                    // Unlike the other string reads, this text is decoded without trimming.
                    result = Encoding.UTF8.GetString(buffer);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false on any nonzero native result instead of throwing, unlike the update
        /// methods.
        /// </summary>
        public bool Import(string xmlDoc)
        {
            bool result = false;
            // The pulled text is sent as NUL-terminated UTF-8. A native result of 0 counts as success.
            byte[] buffer = Encoding.UTF8.GetBytes(xmlDoc + "\0");
            if (ccToDo_Import(m_dbname, m_username, buffer) == 0)
                result = true;
            return result;
        }

        private string GetUserDatabasePath(string username)
        {
            // Choose directory
            string path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The result is the ccToDo folder inside the application-data folder, with the given
            // name appended as the file name.
            path = System.IO.Path.Combine(path, "ccToDo");
            // Created if absent, so the returned path always has an existing parent folder.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return (System.IO.Path.Combine(path, username));
        }

        //
        //    ------------------  HELP FUNCTIONS ----------------------------------
        //

        private TaskData DataToTaskData(Data data)
        {
            // A plain field copy; only the two id strings need parsing.
            TaskData result = new TaskData();
            result.what = data.what;
            result.who = data.who;
            result.when = data.when;
            result.done = data.done;
            result.notes = data.notes;
            result.tags = data.tags;
            // Null ids are skipped, which leaves the TaskId fields null rather than all zero.
            if (data.taskId != null) result.taskId = StringToTaskId(data.taskId);
            if (data.refer != null) result.refer = StringToTaskId(data.refer);
            return result;
        }

        /// <summary>
        /// Parses "a-b-c-d" into a TaskId, for example "3-0-17-42" gives a=3, b=0, c=17, d=42.
        /// </summary>
        private TaskId StringToTaskId(string tid)
        {
            TaskId intId = new TaskId();
            // A null tid throws here, because Split is called on it.
            string[] tokens = tid.Split('-');
            // Any other token count, such as "1-2-3", returns the all-zero TaskId created above
            // instead of throwing.
            if (tokens.Length == 4) {
                // Convert.ToUInt32 throws FormatException for a non-numeric token and
                // OverflowException for a value outside the uint range, such as "-1".
                intId.a = Convert.ToUInt32(tokens[0]);
                intId.b = Convert.ToUInt32(tokens[1]);
                intId.c = Convert.ToUInt32(tokens[2]);
                intId.d = Convert.ToUInt32(tokens[3]);
            }
            return intId;
        }

        private string TaskIdToString(TaskId tid)
        {
            // Inverse of StringToTaskId: decimal fields joined with '-' and with no padding, so
            // a=1, b=2, c=3, d=4 gives "1-2-3-4".
            return (tid.a.ToString() + '-' + tid.b.ToString() + '-' + tid.c.ToString() + '-' + tid.d.ToString());
        }
        
    }
}
