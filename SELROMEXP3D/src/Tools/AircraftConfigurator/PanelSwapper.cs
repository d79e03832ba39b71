/*
 * Describes the panel configuration pair for a panel type: a variant file in the given panel
 * folder is copied over panel.cfg in the same folder. The constructor stores the folder and
 * SetData maps the type to the variant name once; both paths are built from these on each read.
 * Unlike the GPS ini, a source name is always set, so the source path is never empty and
 * FileSwapper always requires both files to exist.
 */
namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public class PanelSwapper : ISwappable
    {
        #region Member variables
        private readonly string m_panelFolderPath;
        private  string m_sourcePanelFileName;
        private readonly string m_panelFileName = "panel.cfg";

        #endregion // Member variables

        #region Constructor, Destructor
        /// <summary>
        /// The path must be the panel folder itself, such as Aircraft.PanelFolder, since file names
        /// are appended to it directly.
        /// </summary>
        public PanelSwapper(string aircraftPanelPath, PanelType type)
        {
            m_panelFolderPath = aircraftPanelPath;
            SetData(type);
        }
        #endregion // Constructor, Destructor

        #region ISwappable members
        public string SourceFilePath
        {
            get
            {
                // For example, Rxp530 with folder P gives P\panel_rxp_530.cfg as source and
                // P\panel.cfg as target.
                return m_panelFolderPath + "\\" + m_sourcePanelFileName;
            }
        }

        public string TargetFilePath
        {
            get
            {
                return m_panelFolderPath + "\\" + m_panelFileName;
            }
        }

        public string Label
        {
            get { return "Panel configuration"; }
        }
        #endregion

        #region Methods
        private void SetData(PanelType type)
        {
            switch (type)
            {
                case PanelType.Default:
                    m_sourcePanelFileName = "panel_default.cfg";
                    break;
                case PanelType.Rxp430:
                    m_sourcePanelFileName = "panel_rxp_430.cfg";
                    break;
                case PanelType.Rxp530:
                    m_sourcePanelFileName = "panel_rxp_530.cfg";
                    break;
                case PanelType.RxpDual:
                    m_sourcePanelFileName = "panel_rxp_dual.cfg";
                    break;

                case PanelType.F1430:
                    m_sourcePanelFileName = "panel_f1_gns_430.cfg";
                    break;
                case PanelType.F1530:
                    m_sourcePanelFileName = "panel_f1_gns_530.cfg";
                    break;
                // F1DualGtn uses panel_f1_dual.cfg, while F1DualGns below has its own gns file
                // name.
                case PanelType.F1DualGtn:
                    m_sourcePanelFileName = "panel_f1_dual.cfg";
                    break;
                case PanelType.F1650:
                    m_sourcePanelFileName = "panel_f1_650.cfg";
                    break;
                case PanelType.F1750:
                    m_sourcePanelFileName = "panel_f1_750.cfg";
                    break;
                case PanelType.F1DualGns:
                    m_sourcePanelFileName = "panel_f1_gns_dual.cfg";
                    break;

                case PanelType.Mindstar430:
                    m_sourcePanelFileName = "panel_mindstar_430.cfg";
                    break;
                case PanelType.Mindstar530:
                    m_sourcePanelFileName = "panel_mindstar_530.cfg";
                    break;
                case PanelType.MindstarDual:
                    m_sourcePanelFileName = "panel_mindstar_dual.cfg";
                    break;

                case PanelType.Kln90B:
                    m_sourcePanelFileName = "panel_kln_90b.cfg";
                    break;
                // Any type not listed gets the default panel rather than an empty name.
                default:
                    m_sourcePanelFileName = "panel_default.cfg";
                    break;
            }
        }
        #endregion //Methods
    }
}
