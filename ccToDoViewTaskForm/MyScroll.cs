using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ccToDoViewTaskForm
{
    // Uses a message hook to intercept mousewheel events, which it then sends on directly to our Accordion to do the scrolling
    public class MyScroll : IMessageFilter
    {
        // Related to Mousewheel scroll
        const int WM_MOUSEWHEEL = 522;
        elleLin.RevisedAccordion ra;                // The accordion that receives the redirected mousewheel messages
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        public MyScroll(elleLin.RevisedAccordion ra)
        {
            this.ra = ra;
        }
        
        /// <summary>
        /// Returning true swallows the original wheel message so no other control scrolls;
        /// returning false lets it through unchanged. Only wheel messages over the accordion while
        /// its form holds focus are consumed.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {

            if (m.Msg == WM_MOUSEWHEEL && ra != null && ra.Parent != null)                //If is mousewheel and is valid
            {
                if (ra.Parent.ContainsFocus == true)                                    // If the parent form has focus (necessary for the rest to work)
                {
                    // Client rectangle is converted to screen coordinates because Cursor.Position
                    // is in screen space.
                    if (ra.RectangleToScreen(ra.ClientRectangle).Contains(Cursor.Position))         // If cursor is on ra
                    {
                        // The parameters are narrowed to int, so wheel delta and pointer position
                        // travel unchanged in the low 32 bits.
                        SendMessage(ra.Handle, m.Msg, (int)m.WParam.ToInt64(), (int)m.LParam.ToInt64());      //redirect the scroll event to scrollview directly
                        return true;
                    }
                    else return false;
                }
                else return false;
            }

            return false;
        }
    }
}
