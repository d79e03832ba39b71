using System;
using System.Drawing;
using System.Windows.Forms;

namespace _C182Configurator
{
    /// <summary>
    /// A column whose cells draw their value, 0 to 100, as a bar; -1 draws no bar.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewColumn
    {
        public DataGridViewProgressColumn()
            : base(new DataGridViewProgressCell())
        {
        }
    }

    public class DataGridViewProgressCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // Background and border only: the bar takes the place of the text.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            int percent = value is int ? (int)value : -1;
            if (percent < 0)
            {
                return;
            }

            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 3,
                (cellBounds.Width - 6) * Math.Min(percent, 100) / 100, cellBounds.Height - 7);
            graphics.FillRectangle(Brushes.SteelBlue, bar);
        }
    }
}
