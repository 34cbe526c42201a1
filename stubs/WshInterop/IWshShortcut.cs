// Stands in for the COM interop assembly of the Windows Script Host object model (IWshRuntimeLibrary, generated on
// Windows from wshom.ocx by a COM reference; not served as a package): the shortcut interface to which the installer
// (005) casts what WScript.Shell's CreateShortcut returns, with the two properties it reads. It is declared as the
// same COM interface (IID, dispatch ids), so the cast and the reads work on Windows; WScript.Shell does not exist here.
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        [DispId(1005)]
        string TargetPath { get; }

        [DispId(1007)]
        string WorkingDirectory { get; }
    }
}
