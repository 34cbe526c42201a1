using System;
using System.Windows;

namespace Installer
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            GalriVia.WebRedirect.Apply();
            new Application().Run(new InstallerWindow());
        }
    }
}
