/*
 * Wraps the Windows MCI string interface from winmm.dll so that an audio file can be opened,
 * played, queried and closed as one device object. Each command is built as text that names the
 * device by its id and is sent through mciSendStringA. A nonzero result code becomes a
 * TaskException carrying the text from mciGetErrorStringA. The base constructor resolves the
 * file's short path and id before asking the subclass for its open command, so GetOpenString may
 * read both. PlayerDevice supplies that open command, and Dispose sends close at most once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Tasks.Errors;

namespace Audio.Mci
{
    #region MciDevice Class
    /// <summary>
    /// MciDevice class is meant to serve as a base for all MCI wrappers
    /// </summary>
    internal abstract partial class MciDevice : IDisposable
    {
        /// <summary>
        /// ANSI MCI entry point: it returns zero on success and an error code otherwise, and it
        /// writes replies into buffer up to bufferSize characters.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendStringA", CharSet = CharSet.Ansi)]
        protected static extern Int32 mciSendStringA(String command, System.Text.StringBuilder buffer, Int32 bufferSize, IntPtr hwndCallback);

        /// <summary>
        /// Fills errorText with the message for an MCI error code; a zero return means no text was
        /// produced.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciGetErrorStringA", CharSet = CharSet.Ansi)]
        protected static extern Int32 mciGetErrorStringA(Int32 errorCode, System.Text.StringBuilder errorText, Int32 errorTextSize);

        [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameA", CharSet = CharSet.Ansi)]
        protected static extern Int32 GetShortPathNameA(string lpszLongPath, System.Text.StringBuilder lpszShortPath, Int32 cchBuffer);

        /// <summary>
        /// Subclasses return the full open command; the base constructor and OpenFile call it after
        /// ShortPathName and DeviceId are set.
        /// </summary>
        protected abstract String GetOpenString();

        private Boolean _Disposed;
        private String _shortPath;
        private Int32 _volume;
        private String _alias;
        private String _deviceId;
        private IWin32Window _owner;
        private Boolean _repeating;

        #region Constructors
        public MciDevice(String fileName) : this(fileName, null) { }
        /// <summary>
        /// Order matters: the short path, owner and device id are stored before GetOpenString runs,
        /// because the override builds its command from them. A failed open throws from the
        /// constructor.
        /// </summary>
        public MciDevice(String fileName, IWin32Window owner)
        {
            // The device is opened under its short path and a name of its own.
            StringBuilder shortPath = new StringBuilder(260);
            GetShortPathNameA(fileName, shortPath, shortPath.Capacity);
            _shortPath = shortPath.ToString();
            _owner = owner;
            // The id is built from this object's hash code, as "device" followed by its digits,
            // and it names the device in every later command.
            _deviceId = "device" + GetHashCode();
            Int32 errorCode;
            if ((errorCode = mciSendStringA(GetOpenString(), null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }
        #endregion

        #region Properties
        public String ShortPath()
        {
            return _shortPath;
        }
        public Boolean IsDisposed()
        {
            return _Disposed;
        }
        public Boolean IsActive()
        {
            // Any other status counts as inactive, including Paused and the Unknown returned by a
            // failed query.
            return Status == Domain.DeviceStatus.Playing;
        }
        public void SetActive(Boolean value)
        {
            // A request for the current state sends nothing.
            if (value == IsActive())
                return;
            Int32 errorCode;
            // True sends play; false sends the command word held in the string table.
            if (value)
                errorCode = mciSendStringA("play " + DeviceId(), null, 0, IntPtr.Zero);
            else
                errorCode = mciSendStringA(Resources3.StringTable.MdSjGGxXpi(8172) + DeviceId(), null, 0, IntPtr.Zero);
            if (errorCode != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }

        public Domain.DeviceStatus Status
        {
            get
            {
                StringBuilder status = new StringBuilder(255);
                // Asks MCI for the mode text and matches the reply case-insensitively, so
                // "Playing" and "playing" both map to Playing. A failed query or unmatched text
                // yields Unknown rather than throwing.
                Int32 errorCode = mciSendStringA("status " + DeviceId() + " mode", status, status.Capacity, IntPtr.Zero);
                if (errorCode != 0)
                    return Domain.DeviceStatus.Unknown;
                String stat;
                if ((stat = status.ToString().ToLower()) != null)
                {
                    if (stat == "stopped")
                        return Domain.DeviceStatus.Stopped;
                    else if (stat == "playing")
                        return Domain.DeviceStatus.Playing;
                    else if (stat == "paused")
                        return Domain.DeviceStatus.Paused;
                    else
                        return Domain.DeviceStatus.Unknown;
                }
                return Domain.DeviceStatus.Unknown;
            }
        }
        protected String Alias()
        {
            return _alias;
        }
        protected void SetAlias(String value)
        {
            if (value == null)
                throw new ArgumentNullException();
            Int32 errorCode;
            // The alias field changes only after MCI accepts the command, so a failure keeps the
            // previous value.
            if ((errorCode = mciSendStringA("setaudio " + DeviceId() + Resources3.StringTable.MdSjGGxXpi(8200) + value, null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
            _alias = value;
        }
        public Int32 GetLength()
        {
            Int32 errorCode;
            StringBuilder length = new StringBuilder(260);
            if ((errorCode = mciSendStringA("status " + DeviceId() + " length", length, length.Capacity, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
            // The reply is parsed as an integer; non-numeric text makes Int32.Parse throw a
            // FormatException.
            return Int32.Parse(length.ToString());
        }
        public Int32 GetPosition()
        {
            Int32 errorCode;
            StringBuilder position = new StringBuilder(260);
            if ((errorCode = mciSendStringA("status " + DeviceId() + " position", position, position.Capacity, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
            return Int32.Parse(position.ToString());
        }
        public void SetAudioLevel(Int32 level)
        {
            // The stopped state is read before the level command is sent, and the same command is
            // sent a second time below only if the device was stopped.
            Boolean wasStopped = Status == Domain.DeviceStatus.Stopped;
            Int32 errorCode;
            if ((errorCode = mciSendStringA(Resources3.StringTable.MdSjGGxXpi(8212) + DeviceId() + Resources3.StringTable.MdSjGGxXpi(8216) + level, null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
            if (!wasStopped)
                return;
            if ((errorCode = mciSendStringA(Resources3.StringTable.MdSjGGxXpi(8212) + DeviceId() + Resources3.StringTable.MdSjGGxXpi(8216) + level, null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }
        public Int32 GetTrackLength()
        {
            Int32 errorCode;
            StringBuilder length = new StringBuilder(260);
            if ((errorCode = mciSendStringA("status " + DeviceId() + Resources3.StringTable.MdSjGGxXpi(8220), length, length.Capacity, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
            return Int32.Parse(length.ToString());
        }
        public void SetPosition(Int32 value)
        {
            Int32 errorCode;
            if ((errorCode = mciSendStringA("seek " + DeviceId() + " to " + value, null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }
        public Int32 Volume()
        {
            return _volume;
        }
        public void SetVolume(Int32 value)
        {
            Int32 errorCode;
            // For example, a value of 500 gives "setaudio <id> volume to 500". The cached volume
            // is updated only after the command succeeds.
            String commandString = "setaudio " + DeviceId() + " volume to " + value;
            if ((errorCode = mciSendStringA(commandString, null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
            _volume = value;
        }
        protected String DeviceId()
        {
            return _deviceId;
        }
        protected void SetDeviceId(String value)
        {
            _deviceId = value;
        }
        public String ShortPathName()
        {
            return _shortPath;
        }
        protected IWin32Window Owner()
        {
            return _owner;
        }
        protected void SetOwner(IWin32Window value)
        {
            _owner = value;
        }
        public Boolean IsRepeating()
        {
            return _repeating;
        }
        public void SetRepeating(Boolean value)
        {
            _repeating = value;
        }
        #endregion

        public void Dispose()
        {
            // Calls after the first do nothing. Unlike Close, this ignores the close result and
            // sets the flag either way.
            if (IsDisposed())
                return;
            mciSendStringA("close " + DeviceId(), null, 0, IntPtr.Zero);
            _Disposed = true;
        }
        protected String GetShortPath(String fileName)
        {
            // The buffer holds the long name's length plus one. When the API returns zero, an
            // empty string is returned instead of the buffer contents.
            StringBuilder shortName = new StringBuilder(fileName.Length + 1);
            Int32 length = GetShortPathNameA(fileName, shortName, shortName.Capacity);
            if (length == 0) return "";
            return shortName.ToString();
        }
        protected void OpenFile(String fileName)
        {
            _shortPath = GetShortPath(fileName);
            // A fresh GUID in "d" format (hyphenated hex digits) replaces the id, so the reopened
            // file gets a name distinct from the earlier one.
            SetDeviceId(Guid.NewGuid().ToString("d"));
            int errorCode = 0;
            if ((errorCode = mciSendStringA(this.GetOpenString(), null, 0, IntPtr.Zero)) != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }
        protected String GetErrorMessage(Int32 errorCode)
        {
            StringBuilder errorBuffer = new StringBuilder(255);
            // A zero return means no message was found, so an empty string is returned.
            if (mciGetErrorStringA(errorCode, errorBuffer, errorBuffer.Capacity) == 0)
            {
                return "";
            }
            return errorBuffer.ToString();
        }
        protected String BuildPlayCommand(Int32 from, Int32 length)
        {
            // The end point is from plus length, so from 1000 with length 500 gives an end of
            // 1500. When repeating is on, a further suffix from the string table is added.
            String command = Resources3.StringTable.MdSjGGxXpi(8244) + DeviceId() + Resources3.StringTable.MdSjGGxXpi(8248) + from + Resources3.StringTable.MdSjGGxXpi(8216) + (from + length);
            if (IsRepeating())
                command += Resources3.StringTable.MdSjGGxXpi(8252);
            return command;
        }
        public void Play()
        {
            PlayFrom(0);
        }
        public void PlayFrom(int startFrom)
        {
            // Plays to the end: with a length of 10000, PlayFrom(2500) asks PlayRange for 7500
            // units.
            PlayRange(startFrom, GetLength() - startFrom);
        }
        public void PlayRange(int startFrom, int length)
        {
            // Each GetLength call is a separate status query. The range must start at zero or
            // later and end no later than the length. For example, 2500 plus 7500 reaching exactly
            // 10000 passes.
            if (startFrom < 0 || length > GetLength() || GetLength() < 0 || startFrom + length > GetLength())
                throw new ArgumentException(Resources3.StringTable.MdSjGGxXpi(8256));
            int errorCode = mciSendStringA(BuildPlayCommand(startFrom, length), null, 0, IntPtr.Zero);
            if (errorCode != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }

        public void Close()
        {
            // Unlike Dispose, a failed close throws, and the disposed flag is left unset, so
            // Dispose will still send close later.
            int errorCode = mciSendStringA("close " + DeviceId(), null, 0, IntPtr.Zero);
            if (errorCode != 0)
                throw new TaskException(GetErrorMessage(errorCode));
        }

        /// <summary>
        /// The finalizer routes through Dispose so the device is closed even when the caller never
        /// disposed it.
        /// </summary>
        ~MciDevice()
        {
            Dispose();
        }
    }
    #endregion
}

namespace Audio.Mci.Devices
{
    #region PlayerDevice Class
    /// <summary>
    /// PlayerDevice opens files that use codecs
    /// </summary>
    internal partial class PlayerDevice : Audio.Mci.MciDevice
    {
        public PlayerDevice(String fileName) : base(fileName) { }

        /// <summary>
        /// Quotes the short path and opens it with the MPEGVideo type under the device id as alias,
        /// so later commands can address the device by that id.
        /// </summary>
        protected override String GetOpenString()
        {
            return "open \"" + ShortPathName() + "\" type MPEGVideo alias " + DeviceId();
        }
    }
    #endregion
}
