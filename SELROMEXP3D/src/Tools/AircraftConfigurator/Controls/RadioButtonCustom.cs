/*
 * A RadioButton drawn with a flat square indicator over the base rendering: orange on dark when
 * unchecked, white when checked, gray when disabled. Mouse enter and leave record a hover state
 * that enlarges the square, and each mouse override invalidates so the next paint shows it. Text
 * turns white while checked and orange otherwise. Colors, brushes and the indicator rectangle are
 * static and shared by every instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SELROMEX.P3D.Tools.AircraftConfigurator.Controls
{
    public class RadioButtonCustom:
        RadioButton
    {
        #region Constructor, Destructor
        public RadioButtonCustom()
        {
            InitializeComponent();
            Init();
        }

        public RadioButtonCustom(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Init();
        }

        private bool Init()
        {
            this.ForeColor = ms_colorFore;
            
            return true;
        }
        #endregion

        #region Members
        /// <summary>
        /// Updated only while the control is enabled, so a disabled button keeps the state it last
        /// had; painting ignores it when disabled.
        /// </summary>
        State m_state;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Overrides
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if(this.Enabled)
                m_state = State.MouseOver;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.Enabled)
                m_state = State.Normal;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // Runs after the base handler has raised CheckedChanged, so subscribers still see the
            // previous text color.
            this.ForeColor = this.Checked ? Color.White : ms_colorFore;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gr = e.Graphics;
            Brush brush = ms_brush;
            
            Rectangle rect = ms_rect;
            // The 12x12 box sits at x=1 by default; with the check on the right it moves to Width
            // minus 13, e.g. Width 100 gives x=87, so the 14-pixel dark frame drawn next spans 86
            // to 99 and reaches the right edge.
            if (this.CheckAlign == ContentAlignment.MiddleRight)
                rect.X = this.Width - rect.Width-1;

            // Dark frame one pixel larger than the box on each side; the hover drawing below
            // paints over it.
            gr.FillRectangle(ms_brushBack, rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2);

            if (this.Enabled)
            {
                if (this.Checked)
                {
                    // A black fill shifted by one pixel, then the white box over it, leaves a
                    // one-pixel shadow at the right and bottom.
                    gr.FillRectangle(Brushes.Black, rect.X + 1, rect.Y + 1, rect.Width, rect.Height);
                    gr.FillRectangle(Brushes.White, rect);
                    brush = Brushes.White;
                    if (m_state == State.MouseOver)
                    {
                        gr.FillRectangle(brush, rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2);
                        // On hover the white grows to 14x14 and the dark center to 6x6, against
                        // 12x12 and 4x4 otherwise, so the indicator looks larger.
                        gr.FillRectangle(ms_brushBack, rect.X + 3, rect.Y + 3, rect.Width - 6, rect.Height - 6);
                    }
                    else
                    {
                        gr.FillRectangle(ms_brushBack, rect.X + 4, rect.Y + 4, rect.Width - 8, rect.Height - 8);
                    }
                }
                else
                {
                    gr.FillRectangle(brush, rect);
                    if (m_state == State.MouseOver)
                    {
                        gr.FillRectangle(brush, rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2);
                    }
                }
            }
            else
            {
                gr.FillRectangle(Brushes.Gray, rect);
            }

            brush = null; 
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

        #region Static members
        static Color ms_colorFore = Color.FromArgb(255, 177, 32);
        static Color ms_colorBack = Color.FromArgb(40, 40, 40);
        static Brush ms_brush = new SolidBrush(ms_colorFore);
        static Brush ms_brushBack = new SolidBrush(ms_colorBack);
        static Rectangle ms_rect = new Rectangle(1, 3, 12, 12);
        static Rectangle ms_rectRight = new Rectangle(0, 3, 12, 12);
        #endregion
    }
}
