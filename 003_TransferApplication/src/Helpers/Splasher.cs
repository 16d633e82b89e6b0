using System;
using System.Threading;
using System.Windows.Forms;
using TransferApplication.Forms;


namespace TransferApplication.Helpers {
    /// <summary>
    /// Shows the setup wait window on its own STA thread with its own message loop, so it stays
    /// responsive while the main thread is busy.
    /// </summary>
    public class Splasher
    {
      private static frmWaitWindow MySplashForm = null;
      private static Thread MySplashThread = null;
      private static void ShowThread(){
          frmWaitWindow waitWindow= new frmWaitWindow(Globals.TransaltionKeyValue["msglSettingupApplication"],false);
          waitWindow.StartPosition = FormStartPosition.CenterScreen;
          MySplashForm = waitWindow;
          Application.Run(MySplashForm);
      }
      public static void Show()  {
        // Only one wait window at a time. A second Show before Close is ignored.
        if (MySplashThread!=null) return;
        MySplashThread = new Thread(ShowThread);
        // As a background thread, an open wait window does not keep the process alive after the
        // main thread ends.
        MySplashThread.IsBackground= true;
        MySplashThread.ApartmentState= ApartmentState.STA;
        MySplashThread.Start();
      }
      public static void Close() {
            if (MySplashThread == null) return;
            // If Close runs before the thread has assigned the form, it returns early and leaves
            // the window open with its state set.
            if (MySplashForm==null) return;
            try {
                  // The form belongs to the splash thread, so it must be closed through Invoke.
                  // Errors are swallowed, for example when the handle is already gone.
                  MySplashForm.Invoke(new MethodInvoker(MySplashForm.Close));
            } catch(Exception) {
            }
            MySplashThread= null;
            MySplashForm=null;
      }
    }
}
