using System;
using System.Windows.Forms;

namespace DanmuMusic
{
    /// <summary>
    /// Listens to the console's window: it takes the form's handle when the handle is created and
    /// lets go of it when the handle is destroyed. The form's own WndProc acts on the messages.
    /// </summary>
    public class NotifierNativeWindow : NativeWindow
    {
        public NotifierNativeWindow(ConsoleForm form)
        {
            form.HandleCreated += (sender, e) => AssignHandle(((Form)sender).Handle);
            form.HandleDestroyed += (sender, e) => ReleaseHandle();
        }
    }
}
