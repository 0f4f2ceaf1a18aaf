/*
 * Holds six bindable values: four strings, a bitmap and a flag. Each setter goes through
 * ReactiveUI's RaiseAndSetIfChanged, so a change notification is raised only when the new value
 * differs from the stored one. Assigning the same value again, such as an equal string, raises
 * nothing.
 */
using Avalonia.Media;
using Avalonia.Media.Imaging;
using ReactiveUI;

namespace LorriNex.Home.ViewModels
{
	public class AppLaunchDataContext : ReactiveObject
	{
		private string _background;
		private string _border;
		private string _greyName;


		private string _blueName;
		private Bitmap _displayIcon;
		private bool _updateAvailable;


		public string Background
		{
			get => _background;
			set => this.RaiseAndSetIfChanged(ref _background, value);
		}

		public string Border
		{
			get => _border;
			set => this.RaiseAndSetIfChanged(ref _border, value);
		}

		public string GreyName
		{
			get => _greyName;
			set => this.RaiseAndSetIfChanged(ref _greyName, value);
		}

		public string BlueName
		{
			get => _blueName;
			set => this.RaiseAndSetIfChanged(ref _blueName, value);
		}

		public Bitmap DisplayIcon
		{
			get => _displayIcon;
			set => this.RaiseAndSetIfChanged(ref _displayIcon, value);
		}

		public bool UpdateAvailable
		{
			get => _updateAvailable;
			set => this.RaiseAndSetIfChanged(ref _updateAvailable, value);
		}

	}
}
