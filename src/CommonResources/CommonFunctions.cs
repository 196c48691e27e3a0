using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CommonResources
{
    public class CommonFunctions
    {
        /// <summary>
        /// Progress message 32769. WParam 0 starts (bar to 0), 1 sets the bar to LParam percent,
        /// 2 ends (bar full); the percent control shows "N%". WParam 3 and 4 carry in LParam the
        /// address of a Unicode line of text, appended to the log. A null control is left alone.
        /// </summary>
        public void ProgressMessage(Message m, ProgressBar bar, Control percent, TextBox log = null)
        {
            int value;
            switch ((int)m.WParam)
            {
                case 0: value = 0; break;
                case 1: value = (int)m.LParam; break;
                case 2: value = 100; break;
                case 3:
                case 4:
                    if (log != null)
                        log.AppendText(Marshal.PtrToStringUni(m.LParam) + Environment.NewLine);
                    return;
                default: return;
            }

            if (bar != null)
                bar.Value = bar.Minimum + (bar.Maximum - bar.Minimum) * value / 100;
            if (percent != null)
                percent.Text = value + "%";
        }

        /// <summary>
        /// Delivers the message at once to the WndProc of the control that owns hWnd, on that
        /// control's thread, and returns its result (user32's SendMessage is not on Mono).
        /// </summary>
        public IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
        {
            Control target = Control.FromHandle(hWnd);
            if (target == null)
                return IntPtr.Zero;

            Message m = Message.Create(hWnd, (int)Msg, wParam, lParam);
            if (target.InvokeRequired)
                return (IntPtr)target.Invoke(new Func<IntPtr>(() => Deliver(target, m)));
            return Deliver(target, m);
        }

        private static IntPtr Deliver(Control target, Message m)
        {
            target.WindowTarget.OnMessage(ref m);
            return m.Result;
        }

        /// <summary>
        /// The [DefaultValue] of an enum member as a string: VEHICLE_TYPE.CAR gives "CAR".
        /// </summary>
        public string GetEnumDefaultValue(Enum value)
        {
            DefaultValueAttribute attribute = (DefaultValueAttribute)Attribute.GetCustomAttribute(
                value.GetType().GetField(value.ToString()), typeof(DefaultValueAttribute));
            return attribute == null ? null : attribute.Value.ToString();
        }

        /// <summary>
        /// The member of enumType whose [DefaultValue] is value.
        /// </summary>
        public object GetEnumItemFromDefaultValue(string value, Type enumType)
        {
            foreach (Enum item in Enum.GetValues(enumType))
            {
                if (GetEnumDefaultValue(item) == value)
                    return item;
            }
            throw new ArgumentException("No member of " + enumType.Name + " has the default value " + value);
        }
    }

    /// <summary>
    /// Image sizes of the device's screens, read by PictureGridControl.SetPictDimension: for each
    /// screen kind (row) the original and shown width, then the original and shown height.
    /// </summary>
    public static class SYRIMEXScreenDimension
    {
        public static readonly int[,] ImageDimensions =
        {
            { 3, 4, 3, 4 },
            { 1, 1, 1, 1 }
        };
    }
}
