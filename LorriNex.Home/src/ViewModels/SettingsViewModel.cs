/*
 * Edits settings held in one config instance that is resolved at construction: language, server
 * URL, the notification switch and the download folder, plus translated labels and the version
 * text. The setters change only that instance. SaveSettings normalises the server URL, checks that
 * it answers a ping, and only then writes the config through ConfigManager. Choosing a language
 * also switches the current thread's UI culture at once, before any save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Models;
using LorriNex.Home.Views.Components;
using LorriNex.Translations;

namespace LorriNex.Home.ViewModels
{
	public class SettingsViewModel : BaseTranslatedViewModel, INotifyPropertyChanged
	{

		public CultureInfo SetLanguage
		{
			// The stored value is a culture name; a name that CultureInfo rejects makes this
			// getter throw.
			get => new CultureInfo(LorriNexConfig.SettingsInformation.Language);
			set
			{
				LorriNexConfig.SettingsInformation.Language = value.Name;
				// Only the calling thread's UI culture changes; other threads keep theirs.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(value.Name);
				OnPropertyChanged(nameof(SetLanguage));
			}
		}

		public string CancelButton => LanguageUtils.Translated("CancelButton", "Cancel");

		public string SaveButton => LanguageUtils.Translated("saveBtn", "Save");
		public string SelectLanguage => LanguageUtils.Translated("selectLanguage", "Select Language");

		public string AllowNotifications => LanguageUtils.Translated("AllowNotifications", "Allow Notifications");

		public string VersionInfo => $"v{Assembly.GetEntryAssembly()?.GetName().Version}";

		/// <summary>
		/// Setters write straight into this view model's config instance. Nothing reaches disk until
		/// SaveSettings succeeds, but unsaved edits stay in memory.
		/// </summary>
		public string ServerUrlVal
		{
			get => LorriNexConfig.SettingsInformation.ServerUrl;
			set
			{
				LorriNexConfig.SettingsInformation.ServerUrl = value;
				OnPropertyChanged(nameof(ServerUrlVal));
			}
		}

		public bool AllowNotificationsVal
		{
			get => LorriNexConfig.SettingsInformation.Notify;
			set
			{
				LorriNexConfig.SettingsInformation.Notify = value;
				OnPropertyChanged(nameof(AllowNotificationsVal));
			}
		}

		public string DownloadFolderVal
		{
			get => LorriNexConfig.DownloadDirectory;
			set
			{
				LorriNexConfig.DownloadDirectory = value;
				OnPropertyChanged(nameof(DownloadFolderVal));
			}
		}

		public List<CultureInfo> SupportedLanguages { get; }

		/// <summary>
		/// Every *Val property reads and writes this instance, and SaveSettings persists it.
		/// </summary>
		private LorriNexConfig LorriNexConfig { get; }

		public string ServerUrl => LorriNex.Translations.LanguageUtils.Translated("serverUrl", "Server URL");

		public string DownloadFolder=> LanguageUtils.Translated("Msg_DownloadFolder","Download Folder");

		public string SelectFolderTranslated => LanguageUtils.Translated("Btn_SelectFolder","Select Folder");

		public string CurrentVersion => $"v{Assembly.GetEntryAssembly()?.GetName().Version}";

		

		public async Task<bool> SaveSettings(Window window)
		{
			if (!NetworkUtils.IsValidUri(ServerUrlVal))
			{
				var proposedUri = "https://" + ServerUrlVal + "/";
				if (!NetworkUtils.IsValidUri(proposedUri))
				{
					await MessageBox.Show(window,
						LanguageUtils.Translated("Msg_ConnectivityServer",
								"Could not connect to @ . Kindly enter a valid server URL.")
							.Replace("@", ServerUrlVal),
						LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
					return false;
				}

				ServerUrlVal = proposedUri;
			}

			// The slash is added only when missing, so a URL already ending in "/" is left
			// unchanged.
			if (ServerUrlVal[^1] != '/')
			{
				ServerUrlVal = ServerUrlVal + "/";
			}

			// If the ping fails, the normalised URL stays in memory but nothing is written to
			// disk.
			if (NetworkUtils.PingAddress(ServerUrlVal))
			{
				LorriNexConfig.SettingsInformation.ServerUrl = ServerUrlVal;
				await ConfigManager.UpdateConfig(LorriNexConfig);
				return true;
			}

			await MessageBox.Show(window,
				(LanguageUtils.Translated("Msg_ConnectivityServer",
						"Could not connect to @ . Kindly enter a valid server URL.")
					.Replace("@", ServerUrlVal) ?? "Something went wrong."),
				LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);

			return false;
		}

		public SettingsViewModel()
		{
			// Each Resolve reads the config anew, so edits stay in this instance until
			// SaveSettings writes them.
			LorriNexConfig = Bootstrapper.Resolve<LorriNexConfig>();

			// Filled once at construction and not changed afterwards.
			SupportedLanguages = LanguageUtils.GetSupportedToolsetLanguages();
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
