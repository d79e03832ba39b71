/*
 * A Label that draws its text with a chosen text-rendering hint, anti-aliased unless changed;
 * OnPaint applies the stored hint to the Graphics before the base label draws the text.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SELROMEX.P3D.Tools.AircraftConfigurator.Controls
{
    public class LabelCustom:
        Label
    {
        #region Constructor, Destructor
        public LabelCustom()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the label to the container lets the container dispose it together with its other
        /// components.
        /// </summary>
        public LabelCustom(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        #region Members
        private System.ComponentModel.IContainer components;
        System.Drawing.Text.TextRenderingHint m_hint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        #endregion

        #region Properties
        public System.Drawing.Text.TextRenderingHint TextRenderingHint
        {
            get { return m_hint; }
            // The setter does not invalidate the control, so a new hint shows only at the next
            // repaint.
            set { m_hint = value; }
        }
        #endregion

        #region Overrides
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.TextRenderingHint = TextRenderingHint;
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
