/*
 * Shows a read or unread image in a grid cell from a bool value: true gives the Read image, false
 * the UnRead image.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace IReaper.RSS
{
    public class DataGridReadStateCell : DataGridViewImageCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            bool status = (bool)value;
            if (status)
            {
                return RSSImageResources.Read;
            }
            else
                return RSSImageResources.UnRead;
        }
    }
}
