/*
 * Data for one notification: a title, a message, an expiry that defaults to 10 s, and a Link that
 * the Click command opens through NetworkUtils.OpenUri, with any exception from opening swallowed.
 */
using System;
using Avalonia.Media.Imaging;
using ReactiveUI;
using LorriNex.Core.Functions;

namespace LorriNex.Home.ViewModels
{
	public class NotificationViewModel
	{
		public NotificationViewModel()
		{
			Click = ReactiveCommand.Create(() =>
			{
				try
				{
					LorriNex.Core.Functions.NetworkUtils.OpenUri(Link);
				}
				catch
				{
				}
			});
		}


		public TimeSpan Expiration { get; set; } = TimeSpan.FromSeconds(10);

		public string Title { get; set; }

		public string Message { get; set; }

		public string Link { get; set; }

		public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Click { get; }
	}
}
