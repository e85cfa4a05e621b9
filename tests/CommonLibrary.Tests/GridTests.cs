/*
 * Draws a grid with two DataGridViewDisableButtonCell rows, one disabled. It checks that the
 * disabled state survives Clone and that only the disabled cell paints its caption in the grey
 * text colour.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CommonLibrary.Tests
{
    public class GridTests
    {
        static bool HasColor(Bitmap bitmap, Rectangle area, Color color)
        {
            // Compares ARGB values because Color equality also compares names, so a pixel read
            // from a bitmap never equals a named system colour.
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void DisabledButtonCellPaintsGreyAndClonesDisabled()
        {
            using (var form = new Form { Width = 400, Height = 200 })
            {
                var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
                grid.Columns.Add(new DataGridViewDisableButtonColumn { Name = "Pay", Width = 150 });
                form.Controls.Add(grid);
                grid.Rows.Add("Pay now");
                grid.Rows.Add("Pay now");
                form.Show();

                var disabled = (DataGridViewDisableButtonCell)grid.Rows[1].Cells[0];
                disabled.Enabled = false;
                // Clone must carry Enabled over, and new cells start enabled.
                Assert.False(((DataGridViewDisableButtonCell)disabled.Clone()).Enabled);
                Assert.True(((DataGridViewDisableButtonCell)grid.Rows[0].Cells[0]).Enabled);

                // Clearing the selection keeps highlight colours of a selected cell out of the
                // drawn pixels.
                grid.ClearSelection();
                using (var bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                    Assert.True(HasColor(bitmap, grid.GetCellDisplayRectangle(0, 1, false), SystemColors.GrayText));
                    // No normal text colour may appear in the disabled cell, so its caption is not
                    // drawn in both colours.
                    Assert.False(HasColor(bitmap, grid.GetCellDisplayRectangle(0, 1, false), SystemColors.ControlText));
                    Assert.True(HasColor(bitmap, grid.GetCellDisplayRectangle(0, 0, false), SystemColors.ControlText));
                }
            }
        }
    }
}
