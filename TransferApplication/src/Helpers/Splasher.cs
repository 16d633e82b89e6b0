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
      private static ManualResetEvent MySplashShown = new ManualResetEvent(false);
      private static void ShowThread(){
          frmWaitWindow waitWindow= new frmWaitWindow(Globals.TranslationKeyValue["msglSettingupApplication"],false);
          waitWindow.StartPosition = FormStartPosition.CenterScreen;
          waitWindow.Shown += (s, e) => MySplashShown.Set();
          MySplashForm = waitWindow;
          Application.Run(MySplashForm);
      }
      public static void Show()  {
        // Only one wait window at a time. A second Show before Close is ignored.
        if (MySplashThread!=null) return;
        MySplashShown.Reset();
        MySplashThread = new Thread(ShowThread);
        // As a background thread, an open wait window does not keep the process alive after the
        // main thread ends.
        MySplashThread.IsBackground= true;
        MySplashThread.ApartmentState= ApartmentState.STA;
        MySplashThread.Start();
      }
      public static void Close() {
            if (MySplashThread == null) return;
            // Waits until the window is shown, so that it can be closed through Invoke; a second
            // UI thread left running beside the main one breaks the GDI+ of some platforms.
            MySplashShown.WaitOne(10000);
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
