namespace com.lanmeno.telvonia.IO.NETFramework.USBCom
{
    /// <summary>
    /// The device I/O handler. The terminal only creates one and talks to its port directly.
    /// </summary>
    public class COMHandler
    {
    }
}
