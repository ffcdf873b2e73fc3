/*
 * Runs an open dialog that accepts only existing files, uses Filter and carries the open-database
 * caption. ShowOpenDialog stores FileName and returns true only on OK; on cancel FileName keeps
 * its earlier value.
 */
namespace App.Opening
{
	using System.Windows.Forms;

	using Polenter.DesktopReminder.Properties;

	internal class OpenFileSettings
	{
		private string _filter;
		private string _fileName;

		public string Filter
		{
			get
			{
				return this._filter;
			}

			set
			{
				this._filter = value;
			}
		}

		public string FileName
		{
			get
			{
				return this._fileName;
			}

			private set
			{
				this._fileName = value;
			}
		}

		public bool ShowOpenDialog()
		{
			using (var dialog = new OpenFileDialog())
			{
				dialog.CheckFileExists = true;
				dialog.Filter = this.Filter;
				dialog.Title = Resources.Captions_OpenDatabase;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}

				this.FileName = dialog.FileName;
			}

			return true;
		}
	}
}
