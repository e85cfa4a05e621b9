/*
 * A button column whose cells can be drawn as greyed-out buttons: the column installs the custom
 * cell as its template, and each cell carries an Enabled flag that Paint checks. When the flag is
 * false the cell paints its own background, border, disabled push button and grey text; otherwise
 * the standard button painting runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace CommonLibrary
{
    #region DataGridViewDisableButtonColumn

    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            // The grid clones this template for each new cell, which is why the cell's Clone must
            // carry Enabled across.
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
    #endregion

    #region DataGridViewDisableButtonCell

    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        private bool enabledValue;
        /// <summary>
        /// Setting the flag only stores it; the new look shows when the grid next paints the cell.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabledValue;
            }
            set
            {
                enabledValue = value;
            }
        }

        // Override the Clone method so that the Enabled property is copied.
        public override object Clone()
        {
            // base.Clone returns an instance of this derived type, so the cast holds.
            DataGridViewDisableButtonCell cell =
                (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = this.Enabled;
            return cell;
        }

        public DataGridViewDisableButtonCell()
            : base()
        {
            // Cells start enabled, so an untouched column looks like an ordinary button column.
            this.enabledValue = true;
        }

        protected override void Paint(Graphics graphics,
            Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            if (!this.enabledValue)
            {
                // Draw the cell background, if specified.
                if ((paintParts & DataGridViewPaintParts.Background) ==
                    DataGridViewPaintParts.Background)
                {
                    SolidBrush cellBackground =
                        new SolidBrush(cellStyle.BackColor);
                    graphics.FillRectangle(cellBackground, cellBounds);
                    cellBackground.Dispose();
                }

                // Draw the cell borders, if specified.
                if ((paintParts & DataGridViewPaintParts.Border) ==
                    DataGridViewPaintParts.Border)
                {
                    PaintBorder(graphics, clipBounds, cellBounds, cellStyle,
                        advancedBorderStyle);
                }

                // Calculate the area in which to draw the button.
                Rectangle buttonArea = cellBounds;
                // BorderWidths gives the left, top, right and bottom widths in X, Y, Width and
                // Height; with 1-pixel borders on a 100 by 22 cell the button starts 1 pixel in
                // from the left and top and measures 99 by 21.
                Rectangle buttonAdjustment =
                    this.BorderWidths(advancedBorderStyle);
                buttonArea.X += buttonAdjustment.X;
                buttonArea.Y += buttonAdjustment.Y;
                buttonArea.Height -= buttonAdjustment.Height;
                buttonArea.Width -= buttonAdjustment.Width;

                // Draw the disabled button.                
                ButtonRenderer.DrawButton(graphics, buttonArea,
                    System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

                // Draw the disabled button text. 
                if (this.FormattedValue is String)
                {
                    // Text is drawn only when the formatted value is a string, in the system grey
                    // text color with the grid's font.
                    TextRenderer.DrawText(graphics, (string)this.FormattedValue,
                        this.DataGridView.Font, buttonArea, SystemColors.GrayText);
                }
            }
            else
            {
                // The button cell is enabled, so let the base class 
                // handle the painting.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                    elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
            }
        }
    }
    #endregion
}
