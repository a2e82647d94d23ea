/*
 * Date picker whose bindable object Value turns a database null into the unchecked state and back.
 */
namespace Mvc.DerivedPattern.NorthWind.Tutorial.Viewports
{
    using System;
    using System.Windows.Forms;

    public class OrdersDateTimePicker : DateTimePicker
    {
        [System.ComponentModel.BindableAttribute(true)]
        [System.ComponentModel.Browsable(false)]
        public object Value
        {
            get
            {
                // When unchecked, the value reads as DBNull, so a binding stores null rather than
                // a date.
                if (Checked)
                    return base.Value;
                else
                    return DBNull.Value;
            }
            set
            {
                if (Convert.IsDBNull(value))
                {
                    // A null still needs a real date underneath, and the picker then ends
                    // unchecked.
                    base.Value = DateTime.Now;
                    Checked = true;
                    Checked = false;
                }
                else
                {
                    // A non-null value must be a DateTime, or this cast throws.
                    base.Value = (DateTime)value;
                    Checked = true;
                }
            }
        }
    }
}
