/*
 * Plays the reminder sound according to the current profile mode and keeps the user's custom sound
 * files in the application settings. A SoundProfileController attached through Watcher pushes mode
 * changes into SetPlaybackState. Switching to Muted closes the player and raises Changed.
 * PlayReminder tries the custom file for the mode first. If that fails, it plays a file in a
 * folder beside the executing assembly.
 */
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Audio;
using ch;
using SoundProfiles;
namespace Reminders
{
	internal class ReminderSounds
	{
		private const string DEFAULT_REPEATED_SOUND_FILE = "sound_alarm.wav";
		private const string DEFAULT_SINGLE_SOUND_FILE = "sound_single.wav";
		private const string SOUNDS_FOLDER = "Sounds";
		private string _soundsFolder;
		/// <summary>
		/// PlayReminder follows this mode: Muted plays nothing, Repeated loops, and any other value
		/// plays once.
		/// </summary>
		private ProfileMode _playbackState;
		private SoundPlayer _soundPlayer;
		private SoundProfileController _watcher;
		private string _repeatedSoundFile;
		private string _singleSoundFile;
		public event EventHandler Changed;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public ProfileMode GetPlaybackState()
		{
			return this._playbackState;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetPlaybackState(ProfileMode state)
		{
			this._playbackState = state;
			// Only Muted stops a sound that is already playing. Other modes take effect at the
			// next PlayReminder.
			if (this._playbackState == ProfileMode.Muted)
			{
				this.CloseSoundPlayer();
			}
		}
		[Service]
		internal SoundProfileController Watcher
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this._watcher;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Detaches the handler from the old controller before replacing it. This stops the
				// old controller from still driving this object and keeps the handler from being
				// attached twice.
				if (this._watcher != null)
				{
					this._watcher.ProfileChanged -= new EventHandler(this.Watcher_ProfileChanged);
				}
				this._watcher = value;
				if (this._watcher != null)
				{
					this._watcher.ProfileChanged += new EventHandler(this.Watcher_ProfileChanged);
				}
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public bool IsPlayerActive()
		{
			return this._soundPlayer != null && this._soundPlayer.IsPlaying();
		}
		public string RepeatedSoundFile
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this._repeatedSoundFile;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// A null or empty value, or the default path itself (compared ignoring case under
				// the current culture), is stored as empty, so the setting holds only a custom
				// choice. A path to a missing file is also stored as empty. Every outcome saves
				// the settings at once.
				if (string.IsNullOrEmpty(value) || StringComparer.CurrentCultureIgnoreCase.Compare(value, this.GetRepeatedSoundPath()) == 0)
				{
					this.SetRepeatedSoundFileSetting(string.Empty);
					return;
				}
				if (File.Exists(value))
				{
					this.SetRepeatedSoundFileSetting(value);
					return;
				}
				this.SetRepeatedSoundFileSetting(string.Empty);
			}
		}
		public string SingleSoundFile
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this._singleSoundFile;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Follows the same rules as RepeatedSoundFile, checked against the single-play
				// default path.
				if (string.IsNullOrEmpty(value) || StringComparer.CurrentCultureIgnoreCase.Compare(value, this.GetSingleSoundPath()) == 0)
				{
					this.SetSingleSoundFileSetting(string.Empty);
					return;
				}
				if (File.Exists(value))
				{
					this.SetSingleSoundFileSetting(value);
					return;
				}
				this.SetSingleSoundFileSetting(string.Empty);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnChanged(EventArgs e)
		{
			// Copying to a local keeps a handler removed between the check and the call from
			// causing a null invocation.
			EventHandler eventHandler = this.Changed;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Watcher_ProfileChanged(object sender, EventArgs e)
		{
			// The mode is read from the controller's current profile, not from the event
			// arguments.
			this.SetPlaybackState(this._watcher.GetProfile().GetMode());
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetRepeatedSoundFileSetting(string soundFile)
		{
			this._repeatedSoundFile = soundFile;
			Settings.Default.RepeatedSoundFile = soundFile;
			Settings.Default.Save();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetSingleSoundFileSetting(string soundFile)
		{
			this._singleSoundFile = soundFile;
			Settings.Default.SingleSoundFile = soundFile;
			Settings.Default.Save();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void PlayReminder()
		{
			if (Resources3.StringTable.JXvjS1nOAu(552))
			{
				return;
			}
			if (this.GetPlaybackState() == ProfileMode.Muted)
			{
				return;
			}
			// A sound that is still playing is left alone, so a new reminder does not restart or
			// stack on it.
			if (this.IsPlayerActive())
			{
				return;
			}
			// The player is created lazily and reused until CloseSoundPlayer discards it.
			if (this._soundPlayer == null)
			{
				this._soundPlayer = new SoundPlayer();
			}
			if (this.GetPlaybackState() == ProfileMode.Repeated)
			{
				// An empty or missing custom file makes Play return false, so the default file is
				// tried next. The result of that second call is not checked.
				if (!this._soundPlayer.Play(this.RepeatedSoundFile, true))
				{
					this._soundPlayer.Play(this.GetRepeatedSoundPath(), true);
				}
				return;
			}
			if (!this._soundPlayer.Play(this.SingleSoundFile, false))
			{
				this._soundPlayer.Play(this.GetSingleSoundPath(), false);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CloseSoundPlayer()
		{
			if (this._soundPlayer != null)
			{
				this._soundPlayer.Dispose();
				this._soundPlayer = null;
			}
			// Changed is raised even when no player existed.
			this.OnChanged(EventArgs.Empty);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string GetSoundsDirectory()
		{
			// The folder is resolved on first use and cached for the lifetime of the object.
			if (this._soundsFolder != null)
			{
				return this._soundsFolder;
			}
			string executingAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			this._soundsFolder = Path.Combine(executingAssemblyDirectory, Resources3.StringTable.MdSjGGxXpi(8884));
			return this._soundsFolder;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetRepeatedSoundPath()
		{
			return Path.Combine(this.GetSoundsDirectory(), Resources3.StringTable.MdSjGGxXpi(8888));
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetSingleSoundPath()
		{
			return Path.Combine(this.GetSoundsDirectory(), Resources3.StringTable.MdSjGGxXpi(8892));
		}
	}
}
