/*
 * Extends DatePicker so that its inner text box shows no watermark. After each render, reflection
 * reads DatePicker's private _textBox field into the public TextBox field and sets its non-public
 * Watermark property to an empty string.
 */
using System.Windows.Controls;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Reflection;

namespace UIP.Controls
{
    public class DatePickerControl : DatePicker
    {
        public DatePickerTextBox TextBox;
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // If either member is not found the step is skipped, and any reflection exception is
            // logged while rendering goes on.
            try
            {
                FieldInfo fieldInfo = typeof(DatePicker).GetField("_textBox", BindingFlags.Instance | BindingFlags.NonPublic);
                if (fieldInfo != null)
                {
                    TextBox = (DatePickerTextBox)fieldInfo.GetValue(this);
                    System.Reflection.PropertyInfo propertyInfo = typeof(DatePickerTextBox).GetProperty("Watermark", BindingFlags.NonPublic | BindingFlags.Instance);

                    //clear the watermark
                    if (propertyInfo != null)
                    {
                        propertyInfo.SetValue(TextBox, string.Empty, null);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Error("DatePickerControl:: Exception captured ", ex);
            }
        }
    }
}
