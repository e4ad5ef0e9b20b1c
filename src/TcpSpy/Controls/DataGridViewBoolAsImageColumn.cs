using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Controls
{
    /// <summary>
    /// Column bound to a bool that draws ImageTrue or ImageFalse; a null image draws nothing.
    /// </summary>
    public class DataGridViewBoolAsImageColumn : DataGridViewColumn
    {
        private Image fImageFalse;
        private Image fImageTrue;

        public DataGridViewBoolAsImageColumn()
            : base(new DataGridViewBoolAsImageCell())
        {
            // Without this an image cell draws the "missing image" cross for a null image.
            DefaultCellStyle.NullValue = null;
        }

        /// <summary>
        /// The grid clones columns (for instance for the new-row template), so the images go along.
        /// </summary>
        public override object Clone()
        {
            DataGridViewBoolAsImageColumn lColumn = (DataGridViewBoolAsImageColumn)base.Clone();
            lColumn.ImageTrue = ImageTrue;
            lColumn.ImageFalse = ImageFalse;
            return lColumn;
        }

        public Image ImageFalse
        {
            get { return fImageFalse; }
            set { fImageFalse = value; }
        }

        public Image ImageTrue
        {
            get { return fImageTrue; }
            set { fImageTrue = value; }
        }
    }

    /// <summary>
    /// Image cell whose formatted value is the owning column's image for its bool value.
    /// </summary>
    public class DataGridViewBoolAsImageCell : DataGridViewImageCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            DataGridViewBoolAsImageColumn lColumn = OwningColumn as DataGridViewBoolAsImageColumn;
            Image lImage = null;
            if (lColumn != null)
            {
                lImage = (value is bool && (bool)value) ? lColumn.ImageTrue : lColumn.ImageFalse;
            }
            // The base still raises CellFormatting, now with the image as the value.
            return base.GetFormattedValue(lImage, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        /// <summary>
        /// Mono's image cell draws its "missing image" picture for a null value, so the content is
        /// left out then.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (formattedValue == null)
            {
                paintParts &= ~DataGridViewPaintParts.ContentForeground;
            }
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }
    }
}
