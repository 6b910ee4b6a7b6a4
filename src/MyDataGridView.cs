using System.Drawing;
using System.Windows.Forms;

namespace LBAND_Control
{
    /// <summary>
    /// A DataGridView that numbers its rows in the row header, starting after the given offset
    /// (the grid of stations 21-40 is built with an offset of 20).
    /// </summary>
    public class MyDataGridView : DataGridView
    {
        private int rowNumberOffset;

        public MyDataGridView()
            : this(0)
        {
        }

        public MyDataGridView(int rowNumberOffset)
        {
            this.rowNumberOffset = rowNumberOffset;
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            Rectangle header = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1 + rowNumberOffset).ToString(), RowHeadersDefaultCellStyle.Font ?? Font,
                header, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
