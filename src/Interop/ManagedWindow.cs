/*
 * Reads and sets the position and size of a window driven through MCI command strings on top of
 * MciDevice. Every getter goes through Bounds, which sends a query for this device and parses the
 * reply into a Rectangle. Every setter reads the current Bounds, replaces one or two parts and
 * sends all four values through ApplyBounds. A non-zero MCI return code becomes a TaskException
 * carrying the text from GetErrorMessage. GetOpenString overrides the open command, adding the
 * owner window's handle when an owner is set.
 */
using System;
using System.Drawing;
using System.Text;
using App.Tasks.Errors;
using Audio.Mci;

namespace Interop
{
    internal partial class ManagedWindow : MciDevice
    {
        /// <summary>
        /// Passes a null owner, so GetOpenString takes its no-owner branch.
        /// </summary>
        public ManagedWindow(string c) : this(c, (System.Windows.Forms.IWin32Window)null)
        {
        }

        public ManagedWindow(string c, System.Windows.Forms.IWin32Window owner) : base(c, owner)
        {
        }

        public int Width
        {
            get
            {
                return Bounds.Width;
            }
            set
            {
                // Each setter queries the current bounds first, so one change costs a query plus a
                // command and keeps the other three values.
                Rectangle e = Bounds;
                ApplyBounds(new Rectangle(e.X, e.Y, value, e.Height));
            }
        }

        public int Height
        {
            get
            {
                return Bounds.Height;
            }
            set
            {
                Rectangle e = Bounds;
                ApplyBounds(new Rectangle(e.X, e.Y, e.Width, value));
            }
        }

        public int X
        {
            get
            {
                return Bounds.X;
            }
            set
            {
                Rectangle e = Bounds;
                ApplyBounds(new Rectangle(value, e.Y, e.Width, e.Height));
            }
        }

        public int Y
        {
            get
            {
                return Bounds.Y;
            }
            set
            {
                Rectangle e = Bounds;
                ApplyBounds(new Rectangle(e.X, value, e.Width, e.Height));
            }
        }

        public Size Size
        {
            get
            {
                Rectangle c = Bounds;
                return new Size(c.Width, Bounds.Height);
            }
            set
            {
                Rectangle e = Bounds;
                ApplyBounds(new Rectangle(e.X, e.Y, value.Width, value.Height));
            }
        }

        public Point Location
        {
            get
            {
                Rectangle c = Bounds;
                return new Point(c.Left, Bounds.Top);
            }
            set
            {
                Rectangle c = Bounds;
                ApplyBounds(new Rectangle(value.X, value.Y, c.Width, c.Height));
            }
        }

        public Rectangle Bounds
        {
            get
            {
                // The reply is written into this buffer, and its capacity is passed as the maximum
                // reply length.
                StringBuilder c = new StringBuilder(255);
                int e = mciSendStringA("Window.Handle " + DeviceId() + ".get_Bounds", c, c.Capacity, IntPtr.Zero);
                // Zero means success; any other code is reported with the device's message for
                // that code.
                if (e != 0)
                {
                    throw new TaskException(GetErrorMessage(e));
                }
                Rectangle h;
                try
                {
                    string[] f = c.ToString().Split(new char[] { ' ' });
                    // The reply holds four space-separated numbers read as left, top, right,
                    // bottom; "10 20 110 70" gives X 10, Y 20, width 100, height 50.
                    h = new Rectangle(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]) - int.Parse(f[0]), int.Parse(f[3]) - int.Parse(f[1]));
                }
                catch
                {
                    // Any parse failure, such as fewer than four parts or non-numeric text, is
                    // reported with this one fixed message.
                    throw new TaskException("Could not parse the window size.");
                }
                return h;
            }
        }

        public void ApplyBounds(Rectangle c)
        {
            // The command joins the device id with X, Y, width and height, separated by commas.
            object[] f = new object[10];
            f[0] = "Window.Handle ";
            f[1] = DeviceId();
            f[2] = "\", ";
            f[3] = c.X;
            f[4] = ", ";
            f[5] = c.Y;
            f[6] = ", ";
            f[7] = c.Width;
            f[8] = ", ";
            f[9] = c.Height;
            // No reply is read, so a null buffer and zero length are passed.
            int e = mciSendStringA(string.Concat(f), null, 0, IntPtr.Zero);
            if (e != 0)
            {
                throw new TaskException(GetErrorMessage(e));
            }
        }

        protected override string GetOpenString()
        {
            // Without an owner, the command carries only the short path and the device id.
            if (Owner() == null)
            {
                return "Open(Type: " + ShortPathName() + ", " + DeviceId();
            }
            object[] c = new object[7];
            c[0] = "Open(Type: ";
            c[1] = ShortPathName();
            c[2] = ", ";
            c[3] = DeviceId();
            c[4] = ", ";
            // The owner's handle is written as a 64-bit integer, so its full value is kept
            // whatever the process's pointer size.
            c[5] = Owner().Handle.ToInt64();
            c[6] = "\")";
            return string.Concat(c);
        }
    }
}
