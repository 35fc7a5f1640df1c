using System;
using System.Collections.Generic;
using System.IO;
using ccToDoUtilityClass;
using Xunit;

namespace ccToDoProxy.Tests
{
    /// <summary>The task store through ccToDoBL, called the way MainLoop and Sync call it.</summary>
    public class ccToDoBLTests : IDisposable
    {
        const string Me = "me@example.org";
        /// <summary>
        /// The last day of a year, so the follow-up on the next day must cross into 2025.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 12, 31);
        readonly List<string> dbs = new List<string>();

        // Each test keeps its own databases (one per user id) and removes them afterwards.
        ccToDoBL NewDb()
        {
            dbs.Add(Guid.NewGuid().ToString("N"));
            return new ccToDoBL(dbs[dbs.Count - 1], Me);
        }

        public void Dispose()
        {
            // Databases are files under ApplicationData\ccToDo whose names begin with the id.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ccToDo");
            foreach (string id in dbs)
                foreach (string file in Directory.GetFiles(dir, id + "*")) File.Delete(file);
        }

        static Data Task(string what, DateTime when, string tags = null, string who = Me, string notes = "")
        {
            return new Data { what = what, when = when, tags = tags, who = who, notes = notes };
        }

        // As MainLoop.AddTask stores a task.
        static string Add(ccToDoBL bl, Data d)
        {
            // Tasks without tags go through AddTask. Tags of null are read back as "".
            return d.taskId = (d.tags != null) ? bl.AddTaskWithTag(d) : bl.AddTask(d);
        }

        [Fact]
        public void TasksAreListedByDayAndDoneState()
        {
            var bl = NewDb();
            // Newline, tab, backslash and non-ASCII notes must survive the round trip unchanged.
            string a = Add(bl, Task("Call Bob", Day, notes: "line 1\nline 2\ttab \\ é"));
            string b = Add(bl, Task("Write", Day, "work, home"));
            Add(bl, Task("Later", Day.AddDays(1)));
            // Only tasks of that day that are not done are listed, in the order they were added.
            Assert.Equal(new[] { a, b }, bl.GetTasks(Day, false));
            Data d = bl.GetTaskInfo(a);
            // A task that refers to nothing reads back "0-0-0-0" as its refer.
            Assert.Equal(("Call Bob", "line 1\nline 2\ttab \\ é", Me, "", Day, false, "0-0-0-0"),
                         (d.what, d.notes, d.who, d.tags, d.when, d.done, d.refer));
            Assert.Equal("work, home", bl.GetTaskInfo(b).tags);

            bl.SetTaskDone(a);
            Assert.Equal(new[] { b }, bl.GetTasks(Day, false));
            Assert.Equal(new[] { a }, bl.GetTasks(Day, true));
            Assert.True(bl.GetTaskInfo(a).done);
            bl.SetTaskToDo(a);
            Assert.Equal(new[] { a, b }, bl.GetTasks(Day, false));
        }

        [Fact]
        public void UpdatesChangeTheTaskAndDeletedOrUnknownIdsAreGone()
        {
            var bl = NewDb();
            string a = Add(bl, Task("Old", Day, "x"));
            string r = Add(bl, Task("Other", Day));
            bl.UpdateTaskWhat(a, "New");
            bl.UpdateTaskNotes(a, "n");
            bl.UpdateTaskTags(a, "y,z");
            bl.UpdateTaskWhen(a, Day.AddDays(2));
            Data d = bl.GetTaskInfo(a);
            bl.UpdateRefer(d, r);
            d.who = "bob@example.org";
            bl.UpdateTaskWho(d);
            d = bl.GetTaskInfo(a);
            Assert.Equal(("New", "n", "y,z", Day.AddDays(2), r, "bob@example.org"), (d.what, d.notes, d.tags, d.when, d.refer, d.who));

            bl.DeleteTask(r);
            Assert.Null(bl.GetTaskInfo(r));
            Assert.Empty(bl.GetTasks(Day, false));
            // Both a deleted id and an unknown id throw a plain Exception on update, but give null
            // on GetTaskInfo.
            Assert.Throws<Exception>(() => bl.SetTaskDone(r));
            Assert.Null(bl.GetTaskInfo("1-2-3-4"));
            Assert.Throws<Exception>(() => bl.UpdateTaskWhat("1-2-3-4", "x"));
        }

        [Fact]
        public void FollowupIsMyCopyOnTheNextDayReferringToTheTask()
        {
            var bl = NewDb();
            string a = Add(bl, Task("Report", Day, "work", "bob@example.org", "notes"));
            Assert.Equal("0-0-0-0", bl.GetFollowupTaskFor(a));
            bl.AddFollowupTaskWithTag(a);
            Data f = bl.GetTaskInfo(bl.GetFollowupTaskFor(a));
            Assert.Equal(("Report", "notes", "work", Me, new DateTime(2025, 1, 1), a), (f.what, f.notes, f.tags, f.who, f.when, f.refer));
            Assert.Equal(new[] { f.taskId }, bl.GetTasks(f.when, false));
        }

        [Fact]
        public void TagsOfTheDayAndTagFilter()
        {
            var bl = NewDb();
            string a = Add(bl, Task("a", Day, "work, home"));
            string b = Add(bl, Task("b", Day, "home,urgent"));
            Add(bl, Task("c", Day.AddDays(1), "later"));
            Add(bl, Task("d", Day, "theirs", "bob@example.org"));
            bl.SetTaskDone(b);
            // Tags of the day are trimmed and deduplicated, in first-seen order. They include the
            // done task's tags but leave out other days and other people's tasks.
            Assert.Equal("work,home,urgent", bl.GetTagsForDate(Day));
            Assert.Equal(new[] { a }, bl.GetTasksForTag(Day, false, "home"));
            Assert.Equal(new[] { b }, bl.GetTasksForTag(Day, true, "home"));
            // "urgent" sits only on the done task b.
            Assert.Empty(bl.GetTasksForTag(Day, false, "urgent"));
        }

        [Fact]
        public void TasksOfAnotherWhoAreListedOnlyForStoredAddresses()
        {
            var bl = NewDb();
            string a = Add(bl, Task("x", Day, null, "alias@example.org"));
            Assert.Empty(bl.GetTasks(Day, false));
            // Stored addresses match without regard to case.
            bl.AddUserEmail(new List<string> { "Alias@example.org" });
            Assert.Equal(new[] { a }, bl.GetTasks(Day, false));
        }

        [Fact]
        public void ExportAndImportBringTwoDatabasesToOneHead()
        {
            ccToDoBL one = NewDb(), two = NewDb();
            string root = one.GetLocalHead();
            // A new database's head is the root context: 32 zeros.
            Assert.Equal(new string('0', 32), root);
            string a = Add(one, Task("from one", Day, "t"));
            one.UpdateTaskNotes(a, "multi\nline");
            string b = Add(two, Task("from two", Day));
            Assert.True(two.ContainsContext(root));
            // The empty string never counts as a known context.
            Assert.False(two.ContainsContext(one.GetLocalHead()) || two.ContainsContext(""));

            // As Sync: one pushes first, then two pushes and pulls both, then one pulls two's.
            string pushOne = one.Export(root, one.GetLocalHead());
            string pushTwo = two.Export(root, two.GetLocalHead());
            // The added task and the notes change give two contexts. Each ends in a newline, so
            // the split yields three parts.
            Assert.Equal(2, pushOne.Split('\n').Length - 1);
            Assert.True(two.Import(pushOne + pushTwo));
            Assert.True(one.Import(pushTwo));
            Assert.Equal(one.GetLocalHead(), two.GetLocalHead());
            foreach (string context in (pushOne + pushTwo).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                Assert.True(one.ContainsContext(context.Substring(0, 32)) && two.ContainsContext(context.Substring(0, 32)));
            foreach (ccToDoBL bl in new[] { one, two }) {
                Assert.Equal(new[] { a, b }, bl.GetTasks(Day, false));
                Assert.Equal("multi\nline", bl.GetTaskInfo(a).notes);
            }
        }
    }
}
