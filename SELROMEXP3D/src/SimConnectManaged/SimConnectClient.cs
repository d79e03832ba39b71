/*
 * Wraps a managed SimConnect session with a simulator. It opens the connection on a window handle,
 * subscribes to start, stop and four-second system events, and maps one client event to the
 * simulator's aircraft-reload event, which it sends on request. The host must set Handle before
 * calling Connect, because SimConnect posts its notifications as the SimConnectMessage window
 * message to that handle. The host's window procedure then calls ReceiveMessage, and SimConnect
 * invokes the handlers registered in InitClientEvent. Those handlers update the shared connected
 * and running flags, and a quit notification ends the session through CloseConnection.
 */
using System;
using LockheedMartin.Prepar3D.SimConnect;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELROMEX.P3D.SimConnectManaged
{
    public class SimConnectClient : IDisposable
    {
        /// <summary>
        /// Set from InitClientEvent's result, set again when the open reply arrives, and cleared by
        /// CloseConnection; SendEvent reconnects while it is false.
        /// </summary>
        private bool m_connected = false;
        /// <summary>
        /// Becomes true after SimStart or any four-second tick, and false after SimStop.
        /// </summary>
        private bool m_simRunning = false;
        private bool m_disposed = false;
        private SimConnect m_simconnect = null;
        /// <summary>
        /// Window that receives SimConnect's posted messages; it stays zero until the Handle setter
        /// runs.
        /// </summary>
        private IntPtr m_handle;
        private SCwindow m_debugWindow;

        /// <summary>
        /// Message ID given to SimConnect and exposed through SimConnectMessage, so the host can
        /// recognise the message in its message loop.
        /// </summary>
        private uint WM_USER_SIMCONNECT = 0x0402;
        private int m_response = 1;
        private string m_output = "\n\n\n\n\n\n\n\n\n\n";

        private string m_simName = "P3Dv4";

        /// <summary>
        /// Only stores the simulator name used in status texts; no connection is opened until
        /// Connect.
        /// </summary>
        public SimConnectClient(string simName)
        {
            m_simName = simName;
        }
        
        /// <summary>
        /// Destructor to make sure we release the remaining unmanaged resources
        /// </summary>
        ~SimConnectClient()
        {
            Dispose(false);
        }

        /// <summary>
        /// Any existing session is closed first, so calling Connect twice leaves one fresh session.
        /// Returns false only when opening throws a COMException; a failure inside InitClientEvent
        /// still returns true but leaves IsConnected false.
        /// </summary>
        public bool Connect()
        {
            if (m_simconnect != null)
            {
                CloseConnection();
            }

            try
            {
                // the constructor is similar to SimConnect_Open in the native API
                m_simconnect = new SimConnect("Managed Client Events", m_handle, WM_USER_SIMCONNECT, null, 0);
                m_connected = InitClientEvent();
            }
            catch (COMException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Goes through SendEvent, so it connects on demand when no session is active.
        /// </summary>
        public void ReloadAircraft()
        {
            SendEvent(EVENTS.RELOAD_USER_AIRCRAFT);
        }

        /// <summary>
        /// Must be called when the host window receives SimConnectMessage, because this call
        /// dispatches queued data to the registered handlers. Does nothing before Connect or after
        /// the connection has been closed.
        /// </summary>
        public void ReceiveMessage()
        {
            if (m_simconnect != null)
            {
                m_simconnect.ReceiveMessage();
            }
        }

        private void ShowDebugText(string s)
        {
        }

        private void ShowWindow(bool show = true)
        {
            if (show)
            {
                m_debugWindow.Show();
            }
            else
            {
                m_debugWindow.Hide();
            }
        }


        /// <summary>
        /// Set up all the SimConnect related data
        /// </summary>
        private bool InitClientEvent()
        {
            // A COMException from any of these registrations skips the remaining ones and makes
            // the method return false, which Connect then stores as the connected flag.
            try
            {
                // listen to connect and quit msgs
                m_simconnect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(simconnect_OnRecvOpen);
                m_simconnect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(simconnect_OnRecvQuit);

                // listen to exceptions
                m_simconnect.OnRecvException += new SimConnect.RecvExceptionEventHandler(simconnect_OnRecvException);

                // Receive Events
                m_simconnect.OnRecvEvent += new SimConnect.RecvEventEventHandler(simconnect_OnRecvEvent);

                // The event IDs given here come back as uEventID in simconnect_OnRecvEvent, which
                // casts them back to EVENTS.
                m_simconnect.SubscribeToSystemEvent(EVENTS.FOUR_SEC, "4sec");
                m_simconnect.SubscribeToSystemEvent(EVENTS.SIM_START, "SimStart");
                m_simconnect.SubscribeToSystemEvent(EVENTS.SIM_STOP, "SimStop");

                MapEvents();
            }
            catch (COMException ex)
            {
                ShowDebugText(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ties EVENTS.RELOAD_USER_AIRCRAFT to the simulator event of the same name and puts it in
        /// MAIN_GROUP at the highest priority; SendEvent relies on this mapping and group when it
        /// transmits.
        /// </summary>
        private void MapEvents()
        {
            // Map an event ID to the event name 
            m_simconnect.MapClientEventToSimEvent(EVENTS.RELOAD_USER_AIRCRAFT, "RELOAD_USER_AIRCRAFT");
            // The false argument registers the event as not maskable by other clients.
            m_simconnect.AddClientEventToNotificationGroup(GROUPID.MAIN_GROUP, EVENTS.RELOAD_USER_AIRCRAFT, false);
            // set the group priority
            m_simconnect.SetNotificationGroupPriority(GROUPID.MAIN_GROUP, SimConnect.SIMCONNECT_GROUP_PRIORITY_HIGHEST);
        }

        /// <summary>
        /// Reconnects first when the connected flag is false. A reconnect that could not open
        /// leaves m_simconnect null, so nothing is sent. COMExceptions from either step are
        /// reported to ShowDebugText instead of being thrown.
        /// </summary>
        private void SendEvent(EVENTS evt)
        {
            try
            {
                if (!m_connected)
                {
                    Connect();
                }

                if (m_simconnect != null)
                {
                    // Send an event using the appropriate mappings from above
                    m_simconnect.TransmitClientEvent(
                        SimConnect.SIMCONNECT_OBJECT_ID_USER, evt, 0, GROUPID.MAIN_GROUP,
                        SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    ShowDebugText(evt.ToString() + " request sent...");
                }
            }
            catch (COMException ex)
            {
                ShowDebugText("Unable to send event due to COM exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Disposing the SimConnect object ends the session. Nulling the field makes ReceiveMessage
        /// and SendEvent skip it and lets Connect open a new one. The connected flag is cleared and
        /// the debug window closed even when no session existed.
        /// </summary>
        private void CloseConnection()
        {
            if (m_simconnect != null)
            {
                // Dispose serves the same purpose as SimConnect_Close()
                m_simconnect.Dispose();
                m_simconnect = null;
                ShowDebugText("Connection closed");
            }

            // Update the status
            m_connected = false;

            // Close debug window
            if (m_debugWindow != null)
            {
                m_debugWindow.Close();
            }
        }

        #region EventHandlers

        /// <summary>
        /// Runs from inside ReceiveMessage once the simulator answers the open request.
        /// </summary>
        private void simconnect_OnRecvOpen(SimConnect sender, SIMCONNECT_RECV_OPEN data)
        {
            m_connected = true;
            ShowDebugText("Connected to " + m_simName);
        }

        /// <summary>
        /// The case where the user closes game
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void simconnect_OnRecvQuit(SimConnect sender, SIMCONNECT_RECV data)
        {
            // Closing here nulls m_simconnect, so later ReceiveMessage calls do nothing until the
            // next Connect.
            ShowDebugText(m_simName + " has exited");
            CloseConnection();
        }

        private void simconnect_OnRecvException(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
        {
            // dwException holds the simulator's exception code; the session stays open.
            ShowDebugText("Exception received: " + data.dwException);
        }

        private void simconnect_OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
        {
            // uEventID carries back the EVENTS value passed to SubscribeToSystemEvent; IDs not
            // handled below are ignored.
            EVENTS eventID = (EVENTS)recEvent.uEventID;

            switch (eventID)
            {
                case EVENTS.SIM_START:
                    m_simRunning = true;
                    ShowDebugText("Sim running");
                    break;

                case EVENTS.SIM_STOP:
                    m_simRunning = false;
                    ShowDebugText("Sim stopped");
                    break;

                // Each tick also sets the running flag, so it becomes true even if no SimStart was
                // received.
                case EVENTS.FOUR_SEC:
                    m_simRunning = true;
                    ShowDebugText("4s tick");
                    break;
            }
        }
        #endregion

        #region Properties

        // WM_USER_SIMCONNECT must be defined as an integer 
        // value of 0x0402 or higher. It is the ID of a message
        // that is passed by Windows to the message loop of this application
        public uint SimConnectMessage
        {
            get { return WM_USER_SIMCONNECT; }
        }

        // Window handle
        public IntPtr Handle
        {
            // Write-only; it must be set before Connect because the handle is passed to the
            // SimConnect constructor.
            set { m_handle = value; }
        }

        public bool IsConnected
        {
            get { return m_connected; }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The body runs only once. Only the Dispose() path closes the connection and disposes the
        /// window; the finalizer path just marks the object as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Free up managed resources
                    CloseConnection();
                    if (m_debugWindow != null)
                    {
                        m_debugWindow.Dispose();
                        m_debugWindow = null;
                    }
                }
                m_disposed = true;
            }
        }
        #endregion
    }
}
