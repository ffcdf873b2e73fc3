/*
 * Wraps a single PlayerDevice for playing sound files. Play opens and starts a device only when
 * none is playing. PlayToEnd waits for that device to finish, and Stop or Dispose closes and
 * releases it. At most one device is held in _soundPlayer at a time.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.Tasks.Errors;
using Audio.Mci.Devices;
using Domain;
namespace Audio
{
	internal class SoundPlayer : IDisposable
	{
		private PlayerDevice _soundPlayer;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public bool IsPlaying()
		{
			return this._soundPlayer != null && this._soundPlayer.Status == DeviceStatus.Playing;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			this.Stop();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Play(string soundFileFullPath, bool repeat)
		{
			if (string.IsNullOrEmpty(soundFileFullPath))
			{
				return false;
			}
			if (!File.Exists(soundFileFullPath))
			{
				return false;
			}
			// A call made while a sound is playing reports success without switching files or
			// changing the repeat mode.
			if (this.IsPlaying())
			{
				return true;
			}
			try
			{
				// Releases a finished device that is still held, so the new device replaces it.
				this.Stop();
				PlayerDevice device = new PlayerDevice(soundFileFullPath);
				device.SetRepeating(repeat);
				device.Play();
				// The device is stored only after Play returns.
				this._soundPlayer = device;
				return true;
			}
			catch (TaskException)
			{
				return false;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool PlayToEnd(string soundFileFullPath)
		{
			if (!this.Play(soundFileFullPath, false))
			{
				return false;
			}
			try
			{
				// Polls every 100 ms and pumps window messages, so the UI keeps responding while
				// the caller blocks.
				while (this.IsPlaying())
				{
					Thread.Sleep(100);
					Application.DoEvents();
				}
				return true;
			}
			catch (TaskException)
			{
				return false;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Stop()
		{
			if (this._soundPlayer == null)
			{
				return;
			}
			this._soundPlayer.Close();
			this._soundPlayer.Dispose();
			this._soundPlayer = null;
		}
	}
}
