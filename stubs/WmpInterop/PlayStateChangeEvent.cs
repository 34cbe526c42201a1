// Stands in for the Windows Media Player ActiveX interop (AxWMPLib, generated on Windows from wmp.dll; not
// served as a package): the argument type of the player's PlayStateChange event, which DanmuMusic (003) names
// in a handler that nothing wires. The WMP output cannot be chosen here, so no member is needed.
namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
    }
}
