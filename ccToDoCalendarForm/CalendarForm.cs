using System;
using System.Windows.Forms;
using ccToDoCalendar;
using ccToDoButtonControl;

namespace ccToDoCalendarForm {
    /// <summary>
    /// CalendarForm shows a graphical calendar where the user
    /// can select the month and date. The weekday selector
    /// allows selection of a weekday in the current or the
    /// next upcoming seven days for faster selection of
    /// date.
    /// </summary>
    public partial class CalendarForm : Form {
        /// <summary>
        /// 'Today' or 'Tomorrow' button clicked or not clicked. Accepts a
        /// button object from the form and manages the state of that object.
        /// </summary>
        public RevisedGradientButton clickedTodayTomorrow = null;

        /// <summary>
        /// 'Weekday' button clicked or not clicked. Accepts a
        /// button object from the form and manages the state of that object.
        /// </summary>
        public RevisedGradientButton clickedWeekday = null;

        /// <summary>
        /// Occurs if the user select OK button. Using an event allows the
        /// form to invoke behavior without knowing specifics about
        /// the invoking form or class.
        /// </summary>
        public event EventHandler OnOk;

        /// <summary>
        /// Occurs if the user selects Cancel button. Using an event allows the
        /// form to invoke behavior without knowing specifics about
        /// the invoking form or class.
        /// </summary>
        public event EventHandler OnCancel;

        /// <summary>
        /// Date displayed in the Monthly Calendar View and bolded. Getter gets the selection start
        /// value for the calendar. Setter check to see if the start date is different from the value
        /// set and will reset the start to the new date if different from the current value.
        /// </summary>
        public DateTime Date {
            // Only the start is read, because the setter and constructor always set start and end
            // to the same single day.
            get { return customCalendar.SelectionStart; }
            // An unchanged start skips both assignments. Otherwise start and end are set together
            // to keep a one-day selection.
            set { if (customCalendar.SelectionStart != value) {
                    customCalendar.SelectionStart = value;
                    customCalendar.SelectionEnd = value;
                }
            }
        }

        /// <summary>
        /// Constructor method for the Calendar form.
        /// The constructor initializes the form fields, 
        /// sets whether one or more days can be selected at 
        /// a time to only one day at a time, sets the 
        /// selected date to the start date that is passed in 
        /// and gets the state of the calendar.
        /// </summary>
        public CalendarForm(DateTime startDate) {
            InitializeComponent();

            //One day at a time or multiple days
            customCalendar.SelectionMode = Calendar.MonthViewSelection.OneDay;

            //Start and end the monthly view at the date the calendar appears focused on
            customCalendar.SelectionStart = customCalendar.SelectionEnd = startDate;

            //Sets when the form is loaded the state of the buttons on the form that are
            //clicked or not clicked
            SetButtonsClicked(startDate);
        }

        /// <summary>
        /// Today/Tomorrow button was pressed. Manages the state of those buttons via evaluating the value of the sender to get the 
        /// button caption and then sets the date for that button. Once the date is set for the date, it resets the 
        /// calendar view if the new date for the calendar is out of the currently selected month (e.g. the user selects May 1 for the new date
        /// and the month view is still on April). Notice if the Today button is clicked it resets the calendar back to the current month
        /// before usage. Lastly, it sets any appropriate selected/toggled state for the active buttons on the calendar.
        /// </summary>
        private void TodayTomorrowClicked(object sender, EventArgs e) {

            // Captions are compared case-insensitively. A caption other than today or tomorrow
            // leaves Date unchanged, but the view and button states are still refreshed.
            RevisedGradientButton buttonClicked = sender as RevisedGradientButton;
            if (buttonClicked != null) {
                // set other buttons clicked to false
                if (clickedTodayTomorrow != null) clickedTodayTomorrow.Clicked = false;

                // get new clicked button
                clickedTodayTomorrow = buttonClicked;

                // set date object
                if (buttonClicked.Caption.ToLower() == "today") Date = DateTime.Today;
                else if (buttonClicked.Caption.ToLower() == "tomorrow") Date = DateTime.Today.AddDays(1);

                // reset cal view back to current month
                ReturnCalendarViewToCurrentMonth();

                // set selected/toggled status for the buttons on the calendar face
                SetButtonsClicked(Date);
            }
        }

        /// <summary>
        /// Weekday has been pressed. Manages the state of those buttons via evaluating the value of the sender to get the 
        /// button caption and then sets the date for that button. Once the date is set for the date, it resets the 
        /// calendar view if the new date for the calendar is out of the currently selected month (e.g. the user selects May 1 for the new date
        /// and the month view is still on April). Lastly, it sets any appropriate selected/toggled state for the active buttons on the calendar.
        /// </summary>
        private void WeekdayButtonClicked(object sender, EventArgs e) {
            RevisedGradientButton buttonClicked = sender as RevisedGradientButton;
            if (buttonClicked != null) {
                // set other buttons clicked to false
                if (clickedWeekday != null) clickedWeekday.Clicked = false;

                // get new clicked button
                clickedWeekday = buttonClicked;

                // set date object to weekday based on clicked button
                switch (buttonClicked.Caption.ToLower()) {
                    // Captions map to DayOfWeek in lower case. An unknown caption falls to default
                    // and keeps the current Date.
                    case "mon":
                        SetSelectedDate(DayOfWeek.Monday);
                        break;
                    case "tue":
                        SetSelectedDate(DayOfWeek.Tuesday);
                        break;
                    case "wed":
                        SetSelectedDate(DayOfWeek.Wednesday);
                        break;
                    case "thu":
                        SetSelectedDate(DayOfWeek.Thursday);
                        break;
                    case "fri":
                        SetSelectedDate(DayOfWeek.Friday);
                        break;
                    case "sat":
                        SetSelectedDate(DayOfWeek.Saturday);
                        break;
                    case "sun":
                        SetSelectedDate(DayOfWeek.Sunday);
                        break;
                    default:
                        break;
                }

                // autoscroll to month being viewed based on new date
                ReturnCalendarViewToCurrentMonth();

                // set selected/toggled status for the buttons
                SetButtonsClicked(Date);
            }
        }

        /// <summary>
        /// The OK button sets the dialog result to OK. If there are any
        /// OnOk behaviors they are executed, otherwise the form is closed.
        /// </summary>
        private void OkClicked(object sender, EventArgs e) {
            // DialogResult is set before the handlers run so OnOk subscribers can read it, and
            // they receive null instead of EventArgs. When the form is shown modally, setting
            // DialogResult already ends the dialog. Close covers a non-modal form with no
            // subscriber.
            DialogResult = DialogResult.OK;
            if (OnOk != null) OnOk(this, null);
            else this.Close();
        }

        /// <summary>
        /// The cancel button sets the dialog result to Cancel. If there are
        /// any OnCancel behaviors they are executed, otherwise the form is closed.
        /// </summary>
        private void CancelClicked(object sender, EventArgs e) {
            // This follows the same pattern as OkClicked. btCancel is also the form's CancelButton
            // and has DialogResult.Cancel set in the designer.
            DialogResult = DialogResult.Cancel;
            if (OnCancel != null) OnCancel(this, null);
            else this.Close();
        }

        /// <summary>
        /// If a month is active and the date value doesn't appear in the
        /// month view, the calendar view is updated so that the user can
        /// see the new date on the calendar.
        /// </summary>
        private void ReturnCalendarViewToCurrentMonth() {
            //update monthly calendar view for date values out of current month
            if (customCalendar.Months[0].Days[41].Date < Date) {
                // Days[0] and Days[41] bound the grid of the first shown month, so Days must hold
                // at least 42 cells. A Date anywhere between them, even outside that month, does
                // not move the view. Each GoForward must advance Months[0], or this loop never
                // ends.
                while (customCalendar.Months[0].Days[41].Date < Date)
                    customCalendar.GoForward();
            }
            else if (Date < customCalendar.Months[0].Days[0].Date) {
                // This steps back one month at a time until the grid's first cell is no later than
                // Date.
                while (Date < customCalendar.Months[0].Days[0].Date)
                    customCalendar.GoBackward();
            }
        }

        /// <summary>
        /// Sets the 'pressed' state of the buttons based on the date
        /// passed in. The date is compared with the current date to see
        /// if the day selection should be 'today' or 'tomorrow'. If neither,
        /// checks whether the weekday falls within the next upcoming 7
        /// days. 
        /// </summary>
        /// <param name="date">The current calendar start date based on either
        /// auto settings or previous use by the user.</param>
        private void SetButtonsClicked(DateTime date) {
            // Equality tests against DateTime.Today assume date has no time of day. This if is
            // outside the chain below, but a past date matches none of those tests.
            // SetWeekdaySelection clears every weekday button for a past date.
            if (date < DateTime.Today) {
                btToday.Clicked = false;
                btTomorrow.Clicked = false;
                SetWeekdaySelection(date);
            }
            // Passing yesterday clears all weekday buttons, so only Today is lit for today's date.
            if (date == DateTime.Today) {
                btToday.Clicked = true;
                btTomorrow.Clicked = false;
                SetWeekdaySelection(DateTime.Today.AddDays(-1));
            }
            else if (date == DateTime.Today.AddDays(1)) {
                // Tomorrow lights both the Tomorrow button and the weekday button for tomorrow.
                btToday.Clicked = false;
                btTomorrow.Clicked = true;
                SetWeekdaySelection(date);
            }
            else if (date > DateTime.Today.AddDays(1) && date < DateTime.Today.AddDays(7)) { 
                // A date two to six days ahead lights only its weekday button.
                btToday.Clicked = false;
                btTomorrow.Clicked = false;
                SetWeekdaySelection(date);
            }
            else if (date >= DateTime.Today.AddDays(7)) {
                // A date seven or more days ahead leaves no quick button lit.
                btToday.Clicked = false;
                btTomorrow.Clicked = false;
                SetWeekdaySelection(date);
            }
        }

        /// <summary>
        /// Looks at weekday button name and compared to the weekday name
        /// to see which to make as pressed.
        /// </summary>
        /// <param name="date">The date whose weekday should be shown as pressed.</param>
        private void SetWeekdaySelection(DateTime date) {
            RevisedGradientButton button;
            // Any RevisedGradientButton on the form with a three-character caption is treated as a
            // weekday button. OK, Today, Tomorrow and Cancel are skipped by their length.
            foreach (Control control in this.Controls) {
                if (control is RevisedGradientButton) {
                    button = control as RevisedGradientButton;
                    if (button.Caption.Length == 3) {
                        // Only dates from today through today + 6 can light a button. The match
                        // compares the caption's first three letters with the English DayOfWeek
                        // name, e.g. "Fri" with "friday".
                        if (date >= DateTime.Today.AddDays(7) || date < DateTime.Today)
                            button.Clicked = false;
                        else if (button.Caption.ToLower().Substring(0, 3) == date.DayOfWeek.ToString().ToLower().Substring(0, 3))
                            button.Clicked = true;
                        else
                            button.Clicked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the selected date based on the selected weekday button to get the date that is
        /// actually selected by the user.
        /// </summary>
        private void SetSelectedDate(DayOfWeek selectedDay) {
            // The result is always one to seven days ahead. For example, on a Wednesday, Monday
            // gives today + 5 and Wednesday gives today + 7, and no weekday button shows that
            // second date as lit.
            DateTime tempDate = DateTime.Today;
            DateTime currentDate = DateTime.Today;
            if (currentDate.DayOfWeek == selectedDay) {
                currentDate = DateTime.Today;
                tempDate = currentDate.AddDays(7);
            }
            // If the day of the week is tomorrow set the selection to tomorrow
            else if ((currentDate = DateTime.Today.AddDays(1)).DayOfWeek == selectedDay) {
                currentDate = DateTime.Today;
                tempDate = currentDate.AddDays(1);
            }
            else {
                // otherwise search the next 7 days
                while (tempDate.DayOfWeek != selectedDay) {
                    // This is reached only when selectedDay is two to six days ahead, so the loop
                    // runs at most six steps.
                    tempDate = tempDate.AddDays(1);
                }
            }
            // The date goes through the Date setter. Callers then scroll the view and refresh the
            // buttons.
            Date = tempDate;
        }

        /// <summary>
        /// When a new date is selected the button states are updated
        /// based on the selected date. When the user is either scrolling,
        /// switching months or selecting new dates via the monthly view,
        /// the buttons need to be updated.
        /// </summary>
        private void customCalendar_SelectionChanged(object sender, EventArgs e) {
            // This keeps the quick buttons in step when the user picks a day directly in the
            // calendar.
            SetButtonsClicked(customCalendar.SelectionStart);
        }
    }
}
