/*
 * Holds the options for a save dialog and runs it. ShowSaveDialog copies DefaultExtension, Filter
 * and FileName into a SaveFileDialog. On OK it replaces FileName with the chosen path and returns
 * true; on cancel it returns false.
 */
namespace App.Saving
{
	using System.Windows.Forms;

	internal class SaveFileSettings
	{
		private string _filter;
		private string _defaultExtension;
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

		public string DefaultExtension
		{
			get
			{
				return this._defaultExtension;
			}

			set
			{
				this._defaultExtension = value;
			}
		}

		public string FileName
		{
			get
			{
				return this._fileName;
			}

			set
			{
				this._fileName = value;
			}
		}

		public bool ShowSaveDialog()
		{
			using (var dialog = new SaveFileDialog())
			{
				dialog.DefaultExt = this.DefaultExtension;
				dialog.Filter = this.Filter;
				// The incoming FileName acts as the suggested name; a caller can pass one without
				// an extension and let DefaultExt supply it.
				dialog.FileName = this.FileName;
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
