using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ccToDoButtonControl;
using ccToDoCalendar;
using Xunit;

namespace ccToDoCalendarForm.Tests {
    public class CalendarFormTests {
        static readonly DateTime T = DateTime.Today;

        static CalendarForm Open(DateTime start) { var f = new CalendarForm(start); f.Show(); return f; }
        /// <summary>
        /// First throws when no button has this caption, so a renamed caption fails the test here.
        /// </summary>
        static RevisedGradientButton Bt(CalendarForm f, string caption) => f.Controls.OfType<RevisedGradientButton>().First(b => b.Caption == caption);
        /// <summary>
        /// The captions are sorted so that comparisons do not depend on control order.
        /// </summary>
        static string[] Lit(CalendarForm f) => f.Controls.OfType<RevisedGradientButton>().Where(b => b.Clicked).Select(b => b.Caption).OrderBy(c => c).ToArray();
        /// <summary>
        /// DayOfWeek names are English whatever the culture, so this gives "Mon", "Tue" and so on,
        /// matching the weekday button captions.
        /// </summary>
        static string Abbr(DateTime d) => d.DayOfWeek.ToString().Substring(0, 3);

        // A mouse press on the calendar: the title row holds the arrows, days fill rows 2..7 of eight.
        static void Press(Calendar c, int x, int y) =>
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        /// <summary>
        /// Two pixels in from the top corners lands in the title row, on the back or forward arrow.
        /// </summary>
        static void Arrow(Calendar c, bool forward) => Press(c, forward ? c.ClientSize.Width - 2 : 2, 2);
        static void ClickDay(Calendar c, DateTime d) {
            int i = Array.FindIndex(c.Months[0].Days, x => x.Date == d);
            // The cell index splits into column i % 7 and day row i / 7, offset by the two top
            // rows. For example, i = 9 presses at x = 2.5 * W / 7 and y = 3.5 * H / 8.
            Press(c, (int)((i % 7 + 0.5) * c.ClientSize.Width / 7), (int)((i / 7 + 2.5) * c.ClientSize.Height / 8));
        }

        [Fact]
        public void TodayAndTomorrowSetDateAndLightTheirButtons() {
            // Opening ten days ahead matches no quick button, so nothing starts lit.
            using (var f = Open(T.AddDays(10))) {
                Assert.Empty(Lit(f));
                Bt(f, "Tomorrow").PerformClick();
                Assert.Equal(T.AddDays(1), f.Date);
                Assert.Equal(new[] { Abbr(T.AddDays(1)), "Tomorrow" }.OrderBy(c => c), Lit(f));
                Bt(f, "Today").PerformClick();
                Assert.Equal(T, f.Date);
                Assert.Equal(new[] { "Today" }, Lit(f));
            }
        }

        [Fact]
        public void WeekdayButtonGivesTheNextSuchDayAndLightsItsButtons() {
            using (var f = Open(T)) {
                for (int n = 1; n <= 7; n++) {
                    DateTime d = T.AddDays(n);
                    Bt(f, Abbr(d)).PerformClick();
                    Assert.Equal(d, f.Date);
                    // a week ahead lights nothing; tomorrow lights Tomorrow too
                    string[] lit = n == 7 ? new string[0] : n == 1 ? new[] { Abbr(d), "Tomorrow" } : new[] { Abbr(d) };
                    Assert.Equal(lit.OrderBy(c => c), Lit(f));
                }
            }
        }

        [Fact]
        public void ShownMonthFollowsTheChosenDate() {
            using (var f = Open(T)) {
                Calendar c = f.customCalendar;
                Arrow(c, false); Arrow(c, false);
                // Days[41] is the last of the 42 cells, so the whole shown grid now lies before
                // today.
                Assert.True(c.Months[0].Days[41].Date < T);
                Bt(f, "Tomorrow").PerformClick();
                Assert.InRange(T.AddDays(1), c.Months[0].Days[0].Date, c.Months[0].Days[41].Date);
                Arrow(c, true); Arrow(c, true); Arrow(c, true);
                Assert.True(c.Months[0].Days[0].Date > T);
                Bt(f, "Today").PerformClick();
                Assert.InRange(T, c.Months[0].Days[0].Date, c.Months[0].Days[41].Date);
            }
        }

        [Fact]
        public void ChosenDayRelightsButtonsButNoneBeforeMinDate() {
            using (var f = Open(T)) {
                Calendar c = f.customCalendar;
                c.MinDate = T;
                ClickDay(c, T.AddDays(1));
                Assert.Equal(T.AddDays(1), f.Date);
                Assert.True(Bt(f, "Tomorrow").Clicked && !Bt(f, "Today").Clicked);
                Arrow(c, false);
                // Days[0] of the previous month's grid is before MinDate, so the press must leave
                // the date unchanged.
                ClickDay(c, c.Months[0].Days[0].Date);
                Assert.Equal(T.AddDays(1), f.Date);
            }
        }

        [Theory]
        [InlineData("OK", DialogResult.OK)]
        [InlineData("Cancel", DialogResult.Cancel)]
        public void OkAndCancelGiveTheirDialogResult(string caption, DialogResult result) {
            using (var f = new CalendarForm(T)) {
                // ShowDialog blocks until the form closes, so the click is made from Shown.
                f.Shown += (s, e) => Bt(f, caption).PerformClick();
                Assert.Equal(result, f.ShowDialog());
            }
        }
    }
}
