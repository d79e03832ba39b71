/*
 * Describes the GPS initialization file pair for a panel type: a variant ini in the aircraft
 * folder is copied over f1gns.ini or f1gtn.ini in that folder. SetData, called once from the
 * constructor, picks both names; types outside the F1 family get empty names, which make both
 * paths empty so FileSwapper skips the GPS step.
 */
namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public class GpsIniSwapper : ISwappable
    {
        #region Member variables

        private readonly string m_aircraftFolderPath;
        private string m_sourceGpsIniFileName;
        private string m_gpsIniFileName;

        /// <summary>
        /// Field initializers run before the constructor body, so SetData can already read these
        /// names.
        /// </summary>
        private readonly string m_f1GtnFileName = "f1gtn.ini";
        private readonly string m_f1GnsFileName = "f1gns.ini";
        #endregion // member variables


        #region Constructor, Destructor
        public GpsIniSwapper(string aircraftFolderPath, PanelType type)
        {
            m_aircraftFolderPath = aircraftFolderPath;
            SetData(type);
        }
        #endregion // Constructor, Destructor


        #region Properties

        public string SourceFilePath
        {
            get
            {
                // Returning empty rather than the folder plus a separator keeps the empty-path
                // signal that FileSwapper tests for.
                if (m_sourceGpsIniFileName == string.Empty)
                    return string.Empty;
               
                return m_aircraftFolderPath + "\\" + m_sourceGpsIniFileName;
            }
        }


        public string TargetFilePath
        {
            get
            {
                if (m_gpsIniFileName == string.Empty)
                    return string.Empty;
                return m_aircraftFolderPath + "\\" + m_gpsIniFileName;
            }
        }

        public string Label
        {
            get { return "Gps initialization"; }
        }
        #endregion // Properties

        #region Methods
        private void SetData(PanelType type)
        {
            switch (type)
            {
                case PanelType.F1430:
                    m_sourceGpsIniFileName = "f1gns_430.ini";
                    m_gpsIniFileName = m_f1GnsFileName;
                        break;

                case PanelType.F1530:
                    m_sourceGpsIniFileName = "f1gns_530.ini";
                    m_gpsIniFileName = m_f1GnsFileName;
                    break;

                case PanelType.F1DualGns:
                    m_sourceGpsIniFileName = "f1gns_dual.ini";
                    m_gpsIniFileName = m_f1GnsFileName;
                    break;

                // Both single GTN types share one default ini, e.g. F1750 with folder A copies
                // A\f1gtn_default.ini to A\f1gtn.ini.
                case PanelType.F1650:
                case PanelType.F1750:
                    m_sourceGpsIniFileName = "f1gtn_default.ini";
                    m_gpsIniFileName = m_f1GtnFileName;
                    break;

                case PanelType.F1DualGtn:
                    m_sourceGpsIniFileName = "f1gtn_dual.ini";
                    m_gpsIniFileName = m_f1GtnFileName;
                    break;

                // Reached by Default and the Rxp, Mindstar and Kln90B types, none of which has a
                // GPS ini here.
                default:
                    m_sourceGpsIniFileName = string.Empty;
                    m_gpsIniFileName = string.Empty;
                    break;
            }
        }
        #endregion
    }
}
