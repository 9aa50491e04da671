// Stand-in for the listener that announces the program over Apple's Bonjour service and receives the
// code lines the iOS scanner app reads. The Bonjour service (a COM server) is not on this machine, so
// Startup fails as it does where Bonjour is not installed: "class not registered" (0x80040154).
using System;
using System.Runtime.InteropServices;

namespace Sellaza.BonjourConnector
{
    public class DeviceListener
    {
        public enum enumConnectionState
        {
            Disconnected,
            Connected
        }

        public delegate void CodeLineEventHandler(string codeLine);

        public delegate void LogEventHandler(string name, string msg);

        public delegate void ConnectionStateEventHandler(enumConnectionState connectionState);

        /// <summary>A code line read by the scanner app.</summary>
        public event CodeLineEventHandler CodeLineEvent;

        public event LogEventHandler LogEvent;

        public event ConnectionStateEventHandler ConnectionStateEvent;

        /// <summary>
        /// Registers the service with Bonjour, using the scanner settings file.
        /// </summary>
        public void Startup(string configFile)
        {
            LogEvent?.Invoke("DeviceListener", "Startup " + configFile);
            throw new COMException("Retrieving the COM class factory for the Bonjour service failed: 80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
        }

        public void Shutdown()
        {
            ConnectionStateEvent?.Invoke(enumConnectionState.Disconnected);
        }
    }
}
