/*
 * Backs the main window: user names, app lists, notifications, document and audit downloads, and
 * logout, all read from the config resolved through Bootstrapper. InitUserInfo starts each list
 * view model's Init in the background, starts the notification client when settings allow, syncs
 * notifications, raises the name properties and then calls LoadComplete on the callback.
 * TriggerFullUserUpdate later refreshes each list in turn and stamps the refresh time. When list
 * work throws, the local HomeDbContext database is deleted and rebuilt. API results count as
 * success when their result text contains "success", ignoring case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.Models.Information;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Functions.Notifications;
using LorriNex.Home.Interfaces;
using LorriNex.Home.Views.Components;
using LorriNex.Translations;

namespace LorriNex.Home.ViewModels
{
	public class MainWindowViewModel : BaseTranslatedViewModel, INotifyPropertyChanged
	{
		private List<CachedNotificationEntity>? _notifications;
		private IManagedNotificationManager? _notificationManager;


		/// <summary>
		/// Backs SelectAll and the two read-only flags derived from it.
		/// </summary>
		private bool _selectAll;
		
		/// <summary>
		/// Created on first read; InitUserInfo and TriggerFullUserUpdate walk it in list order.
		/// </summary>
		private List<IDocumentListViewModel>? _listViewModels;

		public IManagedNotificationManager? NotificationManager
		{
			get => _notificationManager;
			set => this.RaiseAndSetIfChanged(ref _notificationManager, value);
		}
		
		/// <summary>
		/// Starts with the translated not-logged-in text, but the assignment in the try replaces it
		/// with the first name, which may be null. Only an exception thrown along the way keeps the
		/// translated text, and a null name gives an empty string.
		/// </summary>
		public string UserFirstName
		{
			get
			{
				string value = LanguageUtils.Translated("Msg_NotLoggedIn", "Not Logged In");
				try
				{
					value = Bootstrapper.Resolve<LorriNexConfig>()?.UserInfo.FullUserInfo.UserFirstNameField;
				}
				catch (Exception e)
				{
					// ignored
				}

				return value ?? "";
			}
		}

		/// <summary>
		/// Any exception or null along the chain gives an empty string, unlike UserFirstName, which
		/// can return its translated fallback.
		/// </summary>
		public string UserLastName
		{
			get
			{
				var value = "";
				try
				{
					value = Bootstrapper.Resolve<LorriNexConfig>()?.UserInfo.FullUserInfo.UserLastNameField ?? "";
				}
				catch (Exception e)
				{
					// ignored
				}

				return value;
			}
		}

		public string LogOutTranslated => LanguageUtils.Translated("btn_logout", "Log Out");
		
		
		public string PendingTranslated => LanguageUtils.Translated("Lbl_Pending", "Pending");
		public string CompletedTranslated => LanguageUtils.Translated("Lbl_Completed", "Completed");
		
		public List<CachedNotificationEntity> Notifications
		{
			// Created on first read, so bindings never see null.
			get => _notifications ??= new List<CachedNotificationEntity>();
			set
			{
				_notifications = value;
				OnPropertyChanged(nameof(Notifications));
			}
		}

		public bool SelectAll
		{
			get => _selectAll;
			set
			{
				_selectAll = value;
				OnPropertyChanged(nameof(SelectAll));
				// The derived flags have no setters and read _selectAll, so their changes are
				// raised here.
				OnPropertyChanged(nameof(SelectAllBox));
				OnPropertyChanged(nameof(SelectAllChecked));
			}
		}

		/// <summary>
		/// Two views of the same flag: SelectAll set to true gives SelectAllChecked true and
		/// SelectAllBox false.
		/// </summary>
		public bool SelectAllChecked => _selectAll;
		public bool SelectAllBox => !_selectAll;


		public async Task<List<ApplicationInformation>> GetOnlineApps()
		{
			return await AppListUtils.GetApps();
		}


		/// <summary>
		/// Returns the cached known apps unless the cache is empty or any cached app is missing on
		/// disk; in that case it returns the online list. The cached apps are saved back either
		/// way, with missing ones flagged IsInstalled = false. For example, three cached apps with
		/// one deleted file give checkOnline true, a saved cache with that app flagged, and then
		/// the online list.
		/// </summary>
		public async Task<List<ApplicationInformation>> GetOfflineApps()
		{
			// Copied into an array before the list is cleared below, so the loop works on this
			// snapshot.
			var apps = Bootstrapper.Resolve<LorriNexConfig>().KnownApplications?.ToArray() ??
					   Array.Empty<ApplicationInformation>();

			// An empty cache also forces the online fetch.
			bool checkOnline = apps.Length == 0;
					   
			Bootstrapper.Resolve<LorriNexConfig>()?.KnownApplications?.Clear();

			foreach (var app in apps)
			{
				// An app counts as missing only when its file is absent, it is not "LorriNex;Home",
				// and its location is not a web URI. One missing app is enough to fetch the online
				// list.
				if (!File.Exists(app.Location) && app.DelimitedName!="LorriNex;Home" &&!app.Location.IsWebUri())
				{
					app.IsInstalled = false;
					checkOnline = true;
				}
			}
			// Written back as a new list from the snapshot, so the IsInstalled flags set in the
			// loop are kept.
			Bootstrapper.Resolve<LorriNexConfig>().KnownApplications =
				new List<ApplicationInformation>(apps);

			await ConfigManager.UpdateConfig(Bootstrapper.Resolve<LorriNexConfig>());

			return checkOnline ? await GetOnlineApps() : Bootstrapper.Resolve<LorriNexConfig>().KnownApplications;
		}
		
		public List<IDocumentListViewModel> ListViewModels
		{
			get => _listViewModels ??= new List<IDocumentListViewModel>();
			set => _listViewModels = value;
		}


		/// <summary>
		/// Set at construction, so the label shows a time before any refresh has run.
		/// </summary>
		private DateTime _lastRefreshedDateTime = DateTime.Now;

		public DateTime LastRefreshedDateTime
		{
			get=>_lastRefreshedDateTime;
			set
			{
				_lastRefreshedDateTime = value;
				OnPropertyChanged(nameof(LastRefreshedDateTime));
				// LastRefreshedTranslated is computed from this value, so its change is raised
				// here as well.
				OnPropertyChanged(nameof(LastRefreshedTranslated));
			} 
		}

		/// <summary>
		/// Puts the time in 24-hour HH:mm form in place of [[A]]; with the default text, 14:05
		/// gives "Last Refreshed 14:05".
		/// </summary>
		public string LastRefreshedTranslated =>
			LanguageUtils.Translated("Msg_LastRefreshed", "Last Refreshed [[A]]")
				.Replace("[[A]]", LastRefreshedDateTime.ToString("HH:mm"));

		/// <summary>
		/// Whether the remembered login still holds; when its token has run out it signs in again
		/// with the stored credentials (LicenseUtils.Login). Runs off the UI thread.
		/// </summary>
		public Task<(bool Success, string Result)> Authenticate() => Task.Run(async () =>
		{
			var config = Bootstrapper.Resolve<LorriNexConfig>();
			// No saved user, the remember flag off, or an email that fails IsEmail means there is
			// no automatic sign-in.
			if (config?.UserInfo is null || !config.UserInfo.KeepLoggedIn || !config.UserInfo.Email.IsEmail())
				return (false, "failed");
			// A non-empty token whose expiry is still ahead counts as signed in without a network
			// call.
			if (!config.UserInfo.Token.IsNullOrEmpty() && config.UserInfo.TokenExpiry > DateTime.Now)
				return (true, "success");
			try
			{
				// The result text is compared ignoring case, and it is returned alongside the
				// flag.
				var result = (await LicenseUtils.Login(config)).ResultField;
				return (result.ToLower() == "success", result);
			}
			catch (Exception e)
			{
				// A thrown exception gives failure with the exception's message as the result.
				return (false, e.Message);
			}
		});

		/// <summary>
		/// The list initialisation is started but not awaited: it waits 2 s, runs each Init in
		/// order, and on any exception deletes and recreates the database. The remaining steps run
		/// at once, so LoadComplete can be called before the lists finish.
		/// </summary>
		public async Task InitUserInfo(IMainMenuCallback callback)
		{
			Task.Run(async () =>
			{
				await Task.Delay(2000);
				try
				{
					foreach (var listVm in ListViewModels)
					{
						await listVm.Init();
					}
				}
				catch (Exception e)
				{
					
					var dbContext = Bootstrapper.Resolve<HomeDbContext>();
					// Deleting and recreating wipes all cached rows; the lists are not initialised
					// again after the rebuild.
					await dbContext.Database.EnsureDeletedAsync();
					await dbContext.Database.EnsureCreatedAsync();
				}
			});

			
			// The client starts only when notifications are enabled in settings;
			// RefreshNotifications runs regardless.
			if (Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.Notify)
			{
				Bootstrapper.Resolve<NotificationClient>().Init();
			}
			await RefreshNotifications();
			OnPropertyChanged(nameof(InitUserInfo));
			OnPropertyChanged(nameof(UserFirstName));
			OnPropertyChanged(nameof(UserLastName));
			callback.LoadComplete();
		}


		/// <summary>
		/// async void, so callers cannot await it. On failure the database is deleted and
		/// re-migrated, then the whole update runs once more after 2 s; a failed retry ends the
		/// refresh.
		/// </summary>
		public async void TriggerFullUserUpdate(IMainMenuCallback callback, bool retry = true)
		{
			try
			{
				foreach (var listVm in ListViewModels)
				{
					 await listVm.TriggerUpdate();
					// The time is stamped after each list, so it ends on the moment the last list
					// finished.
					LastRefreshedDateTime = DateTime.Now;
				}

				callback.LoadComplete();
			}
			catch (Exception e)
			{
				// The retry pass also calls LoadComplete before it ends.
				if (!retry)
				{
					callback.LoadComplete();
					return;
				}

				var dbContext = Bootstrapper.Resolve<HomeDbContext>();
				
				async Task ClearDb()
				{
					try
					{
						await dbContext.Database.EnsureDeletedAsync();
						// MigrateAsync builds the schema by applying migrations, whereas
						// InitUserInfo's recovery uses EnsureCreatedAsync.
						await dbContext.Database.MigrateAsync();
					}
					catch
					{
						// A database that can't be rebuilt is left as it is; the retry below
						// then fails and ends the refresh.
					}
				}

				await Task.Run(ClearDb);
				await Task.Delay(2000);
				// Not awaited, since the method is async void; passing false makes this the last
				// attempt.
				TriggerFullUserUpdate(callback, false);
			}
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		
		/// <summary>
		/// Email and user details are kept; only the password and token are cleared and expiry is
		/// set to now. The save finishes before the window closes.
		/// </summary>
		public void LogOut(IMainMenuCallback callback)
		{
			var config = Bootstrapper.Resolve<LorriNexConfig>();
			config.UserInfo.Password = "";
			config.UserInfo.Token = "";
			config.UserInfo.TokenExpiry = DateTime.Now;
			// With the flag cleared, Authenticate returns "failed" on its first check.
			config.UserInfo.KeepLoggedIn = false;
			Task.Run(() => ConfigManager.UpdateConfig(config)).Wait();
			callback.Close();
		}


		/// <summary>
		/// Starts a new process through ShellHelper.Dotnet with the quoted path of this assembly.
		/// It then stops the current one, through the desktop lifetime's Shutdown when there is
		/// one, and otherwise by exiting the process.
		/// </summary>
		private void ReOpenApp()
		{
			string? exePath = Assembly.GetExecutingAssembly().Location;

			ShellHelper.Dotnet($"\"{exePath}\"");

			if (Application.Current.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
			{
				desktop.Shutdown(0);
			}
			else
			{
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Returns a local image path named after the Gravatar hash of the stored email. A
		/// non-empty cached file is reused; otherwise the image is downloaded into the gravatar
		/// folder under DataDir.
		/// </summary>
		public async Task<string> GetUserProfileImage()
		{
			var checksum = Bootstrapper.Resolve<LorriNexConfig>().UserInfo.Email.AsGravatarHash();

			var expectedFile = CommonVars.DataDir + "gravatar/" + checksum + ".jpg";

			// A download that failed leaves an empty file behind, which is no avatar.
			if (File.Exists(expectedFile) && new FileInfo(expectedFile).Length > 0)
			{
				return expectedFile;
			}

			// The d=mp parameter asks Gravatar for its default person image when the hash has
			// none, and r=g limits results to G-rated images.
			return await NetworkUtils.DownloadFile($"https://www.gravatar.com/avatar/{checksum}.jpg?d=mp&r=g", "jpg",
				checksum,CommonVars.DataDir+"gravatar/");
		}


		/// <summary>
		/// Mirrors the server's notification list into the local cache. Each returned notification
		/// is inserted or updated by its NotificationId, then every cached row whose id the server
		/// did not return is removed. For example, with ids 1 and 2 returned and 2 and 3 cached, 1
		/// is added, 2 is updated and 3 is deleted.
		/// </summary>
		public async Task RefreshNotifications()
		{
			var dbContext = Bootstrapper.Resolve<HomeDbContext>();

			var notificationsResponse = await ApiHelper.GetLorriNexApi().GetNotifications(new()
			{
				TokenField = Bootstrapper.Resolve<LorriNexConfig>().UserInfo.TokenField
			}, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
				Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
				Bootstrapper.Resolve<LorriNexConfig>().InstallId);


			// Any non-success response leaves the local cache untouched. The check ignores case.
			if (!notificationsResponse.ResultField.ToLowerInvariant().Contains("success"))
				return;

			foreach (var apiNotification in notificationsResponse.NotificationsField)
			{
				var notificationEntity = await dbContext.Notifications.FirstOrDefaultAsync(entity =>
					entity.NotificationId == apiNotification.NotificationID);

				if (notificationEntity == null)
				{
					notificationEntity = new CachedNotificationEntity
					{
						Content = apiNotification.Notification,
						TypeField = apiNotification.TypeField,
						DocId = Convert.ToInt64(apiNotification.DocIDField),
						NotificationId = apiNotification.NotificationID
					};

					await dbContext.Notifications.AddAsync(notificationEntity);
				}
				else
				{
					notificationEntity.Content = apiNotification.Notification;
					notificationEntity.TypeField = apiNotification.TypeField;
					notificationEntity.DocId = Convert.ToInt64(apiNotification.DocIDField);

					dbContext.Notifications.Update(notificationEntity);
				}

				// Saving after each item means a NotificationID repeated later in the same
				// response is found by the lookup above and updated, not added twice.
				await dbContext.SaveChangesAsync();
			}

			// This is a deferred query, evaluated afresh over the response for each cached row
			// checked below.
			var notificationIds =
				notificationsResponse.NotificationsField.Select(notification => notification.NotificationID);
			List<CachedNotificationEntity> toRemove = new List<CachedNotificationEntity>();
			// Rows are only collected during the enumeration and are removed once it has finished.
			await dbContext.Notifications.ForEachAsync(entity =>
			{
				if (!notificationIds.Contains(entity.NotificationId))
					toRemove.Add(entity);
			});

			dbContext.Notifications.RemoveRange(toRemove);
			await dbContext.SaveChangesAsync();
		}

		/// <summary>
		/// Fetches a document by id and writes its base64 content into the download folder, then
		/// shows a 10 s notification whose link is the written file. A non-success result ends the
		/// method with nothing shown.
		/// </summary>
		public async void DownloadDoc(int docId)
		{
			// async void, so a failed request or write is caught here and shown, as it would
			// otherwise end the app.
			try
			{
				var response = await ApiHelper.GetLorriNexApi().GetDoc(new ()
				{
					TokenField = Bootstrapper.Resolve<LorriNexConfig>().UserInfo.TokenField,
					DocIDField = docId
				}, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
					Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
					Bootstrapper.Resolve<LorriNexConfig>().InstallId);

				if (response.ResultField.ToLowerInvariant().Contains("success"))
				{
					await Task.Run(async () =>
					{
						// With no folder set, "LorriNex Downloads" under Documents is used, created if
						// missing.
						var downloadDir = Bootstrapper.Resolve<LorriNexConfig>().DownloadDirectory ??
										  Directory.CreateDirectory(Path.Combine(
												  Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments,
													  Environment.SpecialFolderOption.Create),
												  "LorriNex Downloads"))
											  .FullName;

						// GetFileName removes any folder parts from the server-supplied name:
						// "a/b" with extension "pdf" becomes "b.pdf".
						var fileName = Path.GetFileName(response.DocNameField + "." + response.ExtensionField);

						var outFile = Path.Combine(downloadDir, fileName)
							.GetAvailableFileName();

						var byteData = response.DocField.FromBase64();

						await File.WriteAllBytesAsync(outFile, byteData);

						// This code runs inside Task.Run, so the notification is posted to the UI
						// thread.
						Dispatcher.UIThread.Post(() =>
							{
								Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(
									new NotificationViewModel()
									{
										Expiration =
											TimeSpan.FromSeconds(10),
										Title = LanguageUtils.Translated("Msg_Download_Complete", "Download Complete"),
										Message = response.DocNameField,
										Link = outFile
									});
							}, DispatcherPriority.Normal);
					});
				}
			}
			catch (Exception)
			{
				Dispatcher.UIThread.Post(() => NotificationManager?.Show(new NotificationViewModel
				{
					Expiration = TimeSpan.FromSeconds(5),
					Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
					Message = LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong")
				}), DispatcherPriority.Normal);
			}
		}

		/// <summary>
		/// Loads a document's audit trail, passes it to the callback and shows a notification with
		/// the item count. A null callback or any non-success result, including a failed request,
		/// shows a failure notice instead.
		/// </summary>
		public async void DownloadAudit(int docId, IMainMenuCallback? callback)
		{
			GetDocumentAuditResponse response;
			try
			{
				response = await ApiHelper.GetLorriNexApi().GetDocumentAudit(new GetDocumentAuditRequest()
				{
					TokenField = Bootstrapper.Resolve<LorriNexConfig>().UserInfo.TokenField,
					DocIdField = docId.ToString()
				}, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
					Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
					Bootstrapper.Resolve<LorriNexConfig>().InstallId);
			}
			catch (Exception)
			{
				// A failed request is shown as a failed load below; async void would end the app.
				response = new GetDocumentAuditResponse { ResultField = "Failed" };
			}

			if (response.ResultField.ToLowerInvariant().Contains("success") && callback != null)
			{
				callback.AuditLoaded(docId, response.ActivityField);
				NotificationManager?.Show(new NotificationViewModel()
				{
					Title = "Audit Loaded",
					Message = response.ActivityField.Count + " Audit Items"
				});
			}
			else
			{
				NotificationManager?.Show(new NotificationViewModel()
				{
					Title = "Audit Failed to Load"
				});
			}
		}
	}
}
