using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ccToDoCalendar {
    /// <summary>
    /// Calendar is the monthly view of the calendar form. It paints one month: a title bar
    /// with the month, the year and the back and forward arrows, the weekday initials and a
    /// grid of six weeks. A click on a day selects it, a click on an arrow moves the month.
    /// </summary>
    public class Calendar : Control {
        /// <summary>
        /// How many days can be selected at a time.
        /// </summary>
        public enum MonthViewSelection { OneDay }

        /// <summary>
        /// Occurs when the selected day changes.
        /// </summary>
        public event EventHandler SelectionChanged;

        private DateTime selectionStart = DateTime.Today;
        private DateTime selectionEnd = DateTime.Today;
        private DateTime shownMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private DayOfWeek firstDayOfWeek = DayOfWeek.Sunday;
        private Month[] months;
        private int hotArrow = 0;

        public MonthViewSelection SelectionMode { get; set; } = MonthViewSelection.OneDay;
        public DateTime MinDate { get; set; } = DateTime.MinValue;
        public Padding ItemPadding { get; set; } = new Padding(2);
        public Color ArrowsColor { get; set; } = SystemColors.Window;
        public Color ArrowsSelectedColor { get; set; } = SystemColors.Highlight;
        public Color DayBackgroundColor { get; set; } = Color.Empty;
        public Color DayGrayedText { get; set; } = SystemColors.GrayText;
        public Color DaySelectedBackgroundColor { get; set; } = SystemColors.Highlight;
        public Color DaySelectedColor { get; set; } = SystemColors.WindowText;
        public Color DaySelectedTextColor { get; set; } = SystemColors.HighlightText;
        public Color MonthTitleColor { get; set; } = SystemColors.ActiveCaption;
        public Color MonthTitleColorInactive { get; set; } = SystemColors.InactiveCaption;
        public Color MonthTitleTextColor { get; set; } = SystemColors.ActiveCaptionText;
        public Color MonthTitleTextColorInactive { get; set; } = SystemColors.InactiveCaptionText;
        public Color TodayBorderColor { get; set; } = SystemColors.Highlight;

        public Calendar() {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.Window;
            months = new Month[] { new Month(shownMonth, firstDayOfWeek) };
        }

        /// <summary>
        /// The months shown; [0] is the month in view.
        /// </summary>
        public Month[] Months {
            get { return months; }
        }

        /// <summary>
        /// The weekday the grid's rows start on.
        /// </summary>
        public DayOfWeek FirstDayOfWeek {
            get { return firstDayOfWeek; }
            set { firstDayOfWeek = value; ShowMonth(shownMonth); }
        }

        /// <summary>
        /// First selected day. A change raises SelectionChanged.
        /// </summary>
        public DateTime SelectionStart {
            get { return selectionStart; }
            set { SetSelection(value, selectionEnd); }
        }

        /// <summary>
        /// Last selected day. A change raises SelectionChanged.
        /// </summary>
        public DateTime SelectionEnd {
            get { return selectionEnd; }
            set { SetSelection(selectionStart, value); }
        }

        /// <summary>
        /// Shows the next month.
        /// </summary>
        public void GoForward() {
            ShowMonth(shownMonth.AddMonths(1));
        }

        /// <summary>
        /// Shows the previous month.
        /// </summary>
        public void GoBackward() {
            ShowMonth(shownMonth.AddMonths(-1));
        }

        private void ShowMonth(DateTime month) {
            shownMonth = month;
            months = new Month[] { new Month(shownMonth, firstDayOfWeek) };
            Invalidate();
        }

        private void SetSelection(DateTime start, DateTime end) {
            if (start == selectionStart && end == selectionEnd) return;
            selectionStart = start;
            selectionEnd = end;
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        // The control is split in eight rows of equal height: the title, the weekday initials
        // and the six weeks; each row in seven columns. The arrows are squares at the title's ends.
        private float RowHeight { get { return ClientSize.Height / 8f; } }
        private float ColumnWidth { get { return ClientSize.Width / 7f; } }

        /// <summary>
        /// -1 for the back arrow, 1 for the forward arrow, 0 for none.
        /// </summary>
        private int ArrowAt(Point p) {
            if (p.Y >= RowHeight) return 0;
            if (p.X < RowHeight) return -1;
            if (p.X >= ClientSize.Width - RowHeight) return 1;
            return 0;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            Focus();
            int arrow = ArrowAt(e.Location);
            if (arrow < 0) GoBackward();
            else if (arrow > 0) GoForward();
            else if (e.Y >= 2 * RowHeight) {
                // Days before MinDate can't be chosen.
                int index = Math.Min((int)((e.Y - 2 * RowHeight) / RowHeight), 5) * 7 + Math.Min((int)(e.X / ColumnWidth), 6);
                DateTime day = months[0].Days[index].Date;
                if (day >= MinDate.Date) SetSelection(day, day);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            int arrow = ArrowAt(e.Location);
            if (arrow != hotArrow) { hotArrow = arrow; Invalidate(); }
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            if (hotArrow != 0) { hotArrow = 0; Invalidate(); }
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float rowHeight = RowHeight, columnWidth = ColumnWidth;
            using (StringFormat centered = new StringFormat()) {
                centered.Alignment = centered.LineAlignment = StringAlignment.Center;

                // title bar: month and year between the arrows
                RectangleF title = new RectangleF(0, 0, ClientSize.Width, rowHeight);
                using (Brush back = new SolidBrush(Focused ? MonthTitleColor : MonthTitleColorInactive))
                    g.FillRectangle(back, title);
                using (Brush text = new SolidBrush(Focused ? MonthTitleTextColor : MonthTitleTextColorInactive))
                    g.DrawString(shownMonth.ToString("MMMM yyyy"), Font, text, title, centered);
                float m = rowHeight / 2, h = rowHeight / 4;
                using (Brush arrow = new SolidBrush(hotArrow < 0 ? ArrowsSelectedColor : ArrowsColor))
                    g.FillPolygon(arrow, new PointF[] { new PointF(m - h / 2, m), new PointF(m + h / 2, m - h), new PointF(m + h / 2, m + h) });
                float r = ClientSize.Width - m;
                using (Brush arrow = new SolidBrush(hotArrow > 0 ? ArrowsSelectedColor : ArrowsColor))
                    g.FillPolygon(arrow, new PointF[] { new PointF(r + h / 2, m), new PointF(r - h / 2, m - h), new PointF(r - h / 2, m + h) });

                // weekday initials
                using (Brush text = new SolidBrush(ForeColor)) {
                    for (int i = 0; i < 7; i++) {
                        string name = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)(((int)firstDayOfWeek + i) % 7));
                        g.DrawString(name.Substring(0, 1), Font, text, new RectangleF(i * columnWidth, rowHeight, columnWidth, rowHeight), centered);
                    }
                }

                // the six weeks
                for (int i = 0; i < 42; i++) {
                    DateTime day = months[0].Days[i].Date;
                    RectangleF cell = new RectangleF((i % 7) * columnWidth, (i / 7 + 2) * rowHeight, columnWidth, rowHeight);
                    RectangleF item = new RectangleF(cell.X + ItemPadding.Left, cell.Y + ItemPadding.Top,
                        cell.Width - ItemPadding.Horizontal - 1, cell.Height - ItemPadding.Vertical - 1);
                    bool selected = day >= selectionStart.Date && day <= selectionEnd.Date;
                    Color textColor = ForeColor;
                    if (day.Month != shownMonth.Month || day < MinDate.Date) textColor = DayGrayedText;
                    if (selected) {
                        using (Brush back = new SolidBrush(DaySelectedBackgroundColor)) g.FillRectangle(back, item);
                        using (Pen frame = new Pen(DaySelectedColor)) g.DrawRectangle(frame, item.X, item.Y, item.Width, item.Height);
                        textColor = DaySelectedTextColor;
                    }
                    else if (!DayBackgroundColor.IsEmpty) {
                        using (Brush back = new SolidBrush(DayBackgroundColor)) g.FillRectangle(back, item);
                    }
                    if (day == DateTime.Today) {
                        using (Pen frame = new Pen(TodayBorderColor, 2)) g.DrawRectangle(frame, item.X, item.Y, item.Width, item.Height);
                    }
                    using (Brush text = new SolidBrush(textColor))
                        g.DrawString(day.Day.ToString(), Font, text, cell, centered);
                }
            }
        }
    }

    /// <summary>
    /// One month of the view: the six weeks shown for it, from the first day of the week on
    /// or before the month's first day.
    /// </summary>
    public class Month {
        public Day[] Days { get; private set; }

        public Month(DateTime month, DayOfWeek firstDayOfWeek) {
            Days = new Day[42];
            DateTime first = month.AddDays(-(((int)month.DayOfWeek - (int)firstDayOfWeek + 7) % 7));
            for (int i = 0; i < 42; i++) Days[i] = new Day(first.AddDays(i));
        }
    }

    /// <summary>
    /// One day of the month grid.
    /// </summary>
    public class Day {
        public DateTime Date { get; private set; }

        public Day(DateTime date) {
            Date = date;
        }
    }
}
