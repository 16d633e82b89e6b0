using System;
using System.Drawing;
using System.Windows.Forms;

namespace TransferApplication.Helpers
{
    /// <summary>
    /// The two calls the borderless forms make to be dragged by their header, done in managed
    /// code: user32's ReleaseCapture and SendMessage are not there on every platform.
    /// </summary>
    public static class WindowDrag
    {
        public const int WM_NCLBUTTONDOWN = 161;
        public const int HT_CAPTION = 2;

        public static bool ReleaseCapture()
        {
            return true;
        }

        /// <summary>
        /// A press on the caption (WM_NCLBUTTONDOWN, HT_CAPTION) moves the form with the mouse
        /// until the button is released, as a press on a title bar does.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null || Msg != WM_NCLBUTTONDOWN || wParam != HT_CAPTION) return 0;
            Control pressed = form.GetChildAtPoint(form.PointToClient(Control.MousePosition)) ?? form;
            Size grab = new Size(Control.MousePosition.X - form.Left, Control.MousePosition.Y - form.Top);
            MouseEventHandler move = (s, e) => form.Location = Control.MousePosition - grab;
            MouseEventHandler up = null;
            up = (s, e) => { pressed.MouseMove -= move; pressed.MouseUp -= up; };
            pressed.MouseMove += move;
            pressed.MouseUp += up;
            return 0;
        }
    }
}
