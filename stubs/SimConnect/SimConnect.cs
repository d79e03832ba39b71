// Stand-in for the simulator's managed SimConnect library: the simulator is a host that is not
// rebuilt here. It has only the members that the tools call. One source serves both namespaces:
// the FSX compile constant picks the input configurator's one.
// SIMCONNECT_STANDIN_LOG says whether a simulator runs. Unset, opening throws COMException, as
// SimConnect does when no simulator runs. Set to a file, opening succeeds, the first
// ReceiveMessage raises OnRecvOpen, and each TransmitClientEvent appends one line to that file
// with the sim event name that the client event was mapped to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

#if FSX
namespace Microsoft.FlightSimulator.SimConnect
#else
namespace LockheedMartin.Prepar3D.SimConnect
#endif
{
    public enum SIMCONNECT_EVENT_FLAG
    {
        DEFAULT,
        GROUPID_IS_PRIORITY
    }

    public class SIMCONNECT_RECV
    {
    }

    public class SIMCONNECT_RECV_OPEN : SIMCONNECT_RECV
    {
    }

    public class SIMCONNECT_RECV_EXCEPTION : SIMCONNECT_RECV
    {
        public uint dwException;
    }

    public class SIMCONNECT_RECV_EVENT : SIMCONNECT_RECV
    {
        public uint uEventID;
    }

    public class SimConnect : IDisposable
    {
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
        public const uint SIMCONNECT_GROUP_PRIORITY_HIGHEST = 1;

        public delegate void RecvOpenEventHandler(SimConnect sender, SIMCONNECT_RECV_OPEN data);
        public delegate void RecvQuitEventHandler(SimConnect sender, SIMCONNECT_RECV data);
        public delegate void RecvExceptionEventHandler(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data);
        public delegate void RecvEventEventHandler(SimConnect sender, SIMCONNECT_RECV_EVENT data);

        public event RecvOpenEventHandler OnRecvOpen;
        public event RecvQuitEventHandler OnRecvQuit;
        public event RecvExceptionEventHandler OnRecvException;
        public event RecvEventEventHandler OnRecvEvent;

        private readonly string m_logPath;
        private readonly Dictionary<Enum, string> m_simEvents = new Dictionary<Enum, string>();
        private bool m_openReceived = false;

        public SimConnect(string szName, IntPtr hWnd, uint UserEventWin32, WaitHandle hEventHandle, uint ConfigIndex)
        {
            m_logPath = Environment.GetEnvironmentVariable("SIMCONNECT_STANDIN_LOG");
            if (string.IsNullOrEmpty(m_logPath))
            {
                throw new COMException("No simulator is running.");
            }
        }

        public void SubscribeToSystemEvent(Enum EventID, string SystemEventName)
        {
        }

        public void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
            m_simEvents[EventID] = EventName;
        }

        public void AddClientEventToNotificationGroup(Enum GroupID, Enum EventID, bool bMaskable)
        {
        }

        public void SetNotificationGroupPriority(Enum GroupID, uint uPriority)
        {
        }

        public void TransmitClientEvent(uint ObjectID, Enum EventID, uint dwData, Enum GroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            string simEvent;
            if (m_simEvents.TryGetValue(EventID, out simEvent))
            {
                File.AppendAllText(m_logPath, simEvent + Environment.NewLine);
            }
        }

        public void ReceiveMessage()
        {
            if (!m_openReceived)
            {
                m_openReceived = true;
                if (OnRecvOpen != null)
                {
                    OnRecvOpen(this, new SIMCONNECT_RECV_OPEN());
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
