/*
 * Tests the Home app's sign-in, settings, launcher, document lists, document actions, downloads
 * and notifications against a LorriNex server started through ServerSupport.StartServer, mostly as
 * the default test account. The constructor registers Home's services with Splat and migrates the
 * database, and SignIn saves credentials into the config and logs in with them before the
 * server-backed steps. WaitFor polls for results of work the app runs in the background, while
 * small IMainMenuCallback, IDocumentListViewModel and notification-manager classes record what the
 * app reports. Tests marked AvaloniaFact open real windows headlessly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Headless.XUnit;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Functions.Documents;
using LorriNex.Home.Functions.Notifications;
using LorriNex.Home.Interfaces;
using LorriNex.Home.Models;
using LorriNex.Home.ViewModels;
using LorriNex.Home.ViewModels.Components;
using LorriNex.Home.Views;
using LorriNex.Home.Views.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Splat;
using Xunit;

namespace LorriNex.Tests
{
    public class HomeTests
    {
        public HomeTests()
        {
            // What Home's App registers at start.
            Bootstrapper.Init(resolver =>
            {
                resolver.Register(() => new HomeDbContext());
                resolver.RegisterLazySingleton(() => new MainWindowViewModel());
                resolver.RegisterLazySingleton(() => new CompletedViewModel());
                resolver.RegisterLazySingleton(() => new PendingViewModel());
                resolver.RegisterLazySingleton(() => new NotificationClient());
            });
            using var context = new HomeDbContext();
            context.Database.Migrate();
        }

        /// <summary>
        /// Stores the email, the password encrypted with EncryptSfText and KeepLoggedIn in the
        /// config, then logs in with the config UpdateConfig returns, on a thread-pool thread.
        /// </summary>
        private static Task SignIn(string email = "anna@lorrinex.test", string password = "Anna-Pass-1") => Task.Run(() =>
            LicenseUtils.Login(TestSupport.UpdateConfig(config =>
            {
                config.UserInfo.Email = email;
                config.UserInfo.Password = password.EncryptSfText();
                config.UserInfo.KeepLoggedIn = true;
            })));

        private static async Task WaitFor(Func<bool> done)
        {
            // Polls up to 150 times at 100 ms, about 15 seconds, then asserts the condition, so a
            // timeout fails the test.
            for (var i = 0; i < 150 && !done(); i++)
                await Task.Delay(100);
            Assert.True(done());
        }

        /// <summary>
        /// Counts LoadComplete calls and keeps the last audit passed to AuditLoaded; every dialog
        /// is answered Yes.
        /// </summary>
        private class MenuCallback : IMainMenuCallback
        {
            public List<ActivityField> Audit;
            public int Loaded;
            public void LoadComplete() => Loaded++;
            public void Close() { }
            public void AuditLoaded(int docId, List<ActivityField> auditData) => Audit = auditData;
            public Task<MessageBoxResult> ShowGenericDialog(string text, string title, MessageBoxButtons buttons) =>
                Task.FromResult(MessageBoxResult.Yes);
        }

        [Fact]
        public async Task AuthenticateHoldsWithASavedLoginSignsInAgainWhenItRanOutAndFailsWithNone()
        {
            ServerSupport.StartServer();
            await SignIn();
            Assert.True((await new MainWindowViewModel().Authenticate()).Success);
            // A token that ran out a minute ago must still authenticate through the saved login;
            // once KeepLoggedIn is off, authentication must fail.
            TestSupport.UpdateConfig(config => config.UserInfo.TokenExpiry = DateTime.Now.AddMinutes(-1));
            Assert.True((await new MainWindowViewModel().Authenticate()).Success);
            TestSupport.UpdateConfig(config => config.UserInfo.KeepLoggedIn = false);
            Assert.False((await new MainWindowViewModel().Authenticate()).Success);
        }

        /// <summary>
        /// The one message box a window has open: its text, after which it is closed.
        /// </summary>
        private static string CloseMessageBox(Window window)
        {
            var box = Assert.Single(window.OwnedWindows);
            box.Close();
            return box.FindControl<TextBlock>("Text").Text;
        }

        [AvaloniaFact]
        public void TheLoginWindowRejectsAnEmptyOrMalformedFieldWithoutAskingTheServer()
        {
            // An unreachable server: had the window asked it, a network error would show instead.
            TestSupport.UpdateConfig(config => config.SettingsInformation.ServerUrl = "http://127.0.0.1:1/");
            var window = new LoginWindow();
            window.Show();
            // Empty, null and @-less emails and an empty password must each be rejected with the
            // same message.
            foreach (var (email, password) in new[] {("", "Anna-Pass-1"), (null, "Anna-Pass-1"), ("anna", "Anna-Pass-1"), ("anna@lorrinex.test", "")})
            {
                window.FindControl<TextBox>("Email").Text = email;
                window.FindControl<TextBox>("Password").Text = password;
                // The click handler is called directly with no sender or event arguments.
                window.Login(null, null);
                Assert.Equal("Invalid Username or Password.", CloseMessageBox(window));
            }
        }

        [AvaloniaFact]
        public async Task SavingSettingsRefusesAnUnreachableServerAndNormalisesAReachableOne()
        {
            var url = ServerSupport.StartServer();
            var window = new SettingsWindow();
            window.Show();
            var settings = (SettingsViewModel) window.DataContext;
            settings.ServerUrlVal = "http://127.0.0.1:1";
            // The save is started but not awaited until its message box, naming the URL with a
            // trailing slash, is read and closed.
            var refused = settings.SaveSettings(window);
            Assert.Contains("http://127.0.0.1:1/", CloseMessageBox(window));
            Assert.False(await refused);
            // A refused save leaves the server URL that StartServer returned in the resolved
            // config.
            Assert.Equal(url, Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl);

            // The same URL without its trailing slash is accepted and stored with the slash.
            settings.ServerUrlVal = url.TrimEnd('/');
            Assert.True(await settings.SaveSettings(window));
            Assert.Equal(url, Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl);
        }

        [AvaloniaFact]
        public async Task TheLauncherShowsOneTilePerAppTheServerLists()
        {
            ServerSupport.StartServer();
            await SignIn();
            // A cached avatar, so the window asks no outside host for one.
            var avatar = CommonVars.DataDir + "gravatar/" + "anna@lorrinex.test".AsGravatarHash() + ".jpg";
            Directory.CreateDirectory(Path.GetDirectoryName(avatar));
            File.WriteAllBytes(avatar, new byte[] {1});
            var window = new MainWindow(false);
            window.Show();
            var tiles = window.FindControl<AppListControl>("AppList").FindControl<WrapPanel>("ButtonContainer").Children;
            // The tiles are waited for, then matched by their short names P7 and XML in sorted
            // order.
            await WaitFor(() => tiles.Count == 2);
            Assert.Equal(new[] {"P7", "XML"}, tiles.Cast<AppLaunchButton>().Select(tile => tile.AppDataContext.GreyName).Order());
            ((Window) window).Close();
        }

        [Fact]
        public async Task ThePendingListFillsFromTheServerAndASearchNarrowsIt()
        {
            ServerSupport.StartServer();
            await SignIn();
            var pending = Bootstrapper.Resolve<PendingViewModel>();
            await pending.TriggerUpdate();
            // The server's pending list comes back in descending DocID order 4, 3, 2, 1.
            Assert.Equal(new[] {4, 3, 2, 1}, pending.UserPendingDocs.Select(doc => doc.DocIDField));
            pending.SearchUserDocuments("invoice");
            // The search takes effect in the background; of the four documents, only 3 matches
            // "invoice".
            await WaitFor(() => pending.UserPendingDocs.Count == 1);
            Assert.Equal(3, pending.UserPendingDocs.Single().DocIDField);
        }

        [Fact]
        public async Task SigningReportsSuccessAndTheRefreshMovesItToCompletedAndARejectedDocumentLeavesPending()
        {
            ServerSupport.StartServer();
            await SignIn();
            WorkflowSignResponse signed = null;
            RejectDocumentResponse rejected = null;
            // DocumentActionsLambda gets a sign handler, no second handler and a reject handler,
            // each storing the server's response.
            var callback = new DocumentActionsLambda(response => signed = response, null, response => rejected = response);
            await DocumentFunctions.SignDocumentWorkflow(1, callback);
            await DocumentFunctions.RejectDocument(3, callback);
            Assert.Equal("success DocId 1", signed.ResultField);
            Assert.Equal("success", rejected.ResultField);

            // A forced refresh shows documents 1 and 3 gone from pending, and 1, the signed one,
            // among completed.
            Assert.Equal(new[] {4, 2}, (await DocumentFunctions.GetPendingUserDocs(true)).Select(doc => doc.DocIDField));
            Assert.Contains(await DocumentFunctions.GetCompletedUserDocs(true), doc => doc.DocIDField == 1);
        }

        [Fact]
        public async Task DownloadWritesTheDocumentToTheDownloadFolderAndTheAuditReachesAuditLoaded()
        {
            ServerSupport.StartServer();
            await SignIn();
            var folder = Directory.CreateTempSubdirectory().FullName;
            // A fresh temporary folder, so the downloaded document is the only file there.
            TestSupport.UpdateConfig(config => config.DownloadDirectory = folder);
            // Neither call is awaited; their results are polled for.
            Bootstrapper.Resolve<MainWindowViewModel>().DownloadDoc(5);
            await WaitFor(() => Directory.GetFiles(folder).Length == 1);
            Assert.StartsWith("Agreement between", File.ReadAllText(Directory.GetFiles(folder).Single()));

            var callback = new MenuCallback();
            Bootstrapper.Resolve<MainWindowViewModel>().DownloadAudit(5, callback);
            await WaitFor(() => callback.Audit != null);
            Assert.NotEmpty(callback.Audit);
        }

        [Fact]
        public async Task RefreshNotificationsCachesTheServersNotificationsAndDropsTheRest()
        {
            ServerSupport.StartServer();
            await SignIn("ben@lorrinex.test", "Ben-Pass-2");
            // After the other test account signs document 6 and the default account signs back in,
            // its refresh must cache exactly one notification, for document 6.
            await DocumentFunctions.SignDocumentWorkflow(6, null);
            await SignIn();
            using (var context = new HomeDbContext())
            {
                // A cached notification the server does not send, which the refresh must drop.
                context.Notifications.Add(new CachedNotificationEntity {NotificationId = "gone", Content = "old", TypeField = "old"});
                context.SaveChanges();
            }

            await Bootstrapper.Resolve<MainWindowViewModel>().RefreshNotifications();
            var cached = new HomeDbContext().Notifications.Single();
            Assert.Equal(6, cached.DocId);
            Assert.NotEmpty(cached.TypeField);
        }

        [Fact]
        public async Task ARefreshKeepsThePendingRowsTheServerSendsWithACapitalisedEmail()
        {
            var data = Path.Combine(Directory.CreateTempSubdirectory().FullName, "data.json");
            // A copy of sample-data.json with the default account's email in mixed case, so the
            // server sends rows under an email that differs from the login one only in case.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sample-data.json"))
                .Replace("anna@lorrinex.test", "Anna@LorriNex.test"));
            ServerSupport.StartServer(0, data);
            await SignIn();
            await DocumentFunctions.GetPendingUserDocs(true);
            var rows = new HomeDbContext().UserPendingDocs.Count();
            // A second refresh must keep the same number of pending rows rather than dropping or
            // duplicating them.
            await DocumentFunctions.GetPendingUserDocs(true);
            Assert.Equal(rows, new HomeDbContext().UserPendingDocs.Count());
        }

        /// <summary>
        /// Each TriggerUpdate counts itself and fails as if offline.
        /// </summary>
        private class FailingList : IDocumentListViewModel
        {
            public int Updates;
            public Task Init() => Task.CompletedTask;
            public Task TriggerUpdate()
            {
                Updates++;
                return Task.FromException(new HttpRequestException("offline"));
            }
        }

        [Fact]
        public async Task AFailedRefreshIsTriedOnceMoreOnARebuiltDatabaseAndThenEnds()
        {
            var list = new FailingList();
            var callback = new MenuCallback();
            // With one always-failing list, the full update must call it twice and then report
            // LoadComplete once.
            new MainWindowViewModel {ListViewModels = {list}}.TriggerFullUserUpdate(callback);
            await WaitFor(() => callback.Loaded == 1);
            Assert.Equal(2, list.Updates);
        }

        [Fact]
        public async Task TheNotificationClientConnectsOnceTheServerComesUp()
        {
            // Binding to port 0 and releasing it yields a loopback port with nothing listening,
            // for a server that starts later.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            TestSupport.UpdateConfig(config => config.SettingsInformation.ServerUrl = $"http://127.0.0.1:{port}/");
            var client = new NotificationClient();
            client.Init();
            // The client starts a second before any server exists and must connect once
            // StartServer listens on that port, within WaitFor's 15 seconds.
            await Task.Delay(1000);
            ServerSupport.StartServer(port);
            await WaitFor(() => client.HubConnection.State == HubConnectionState.Connected);
        }

        /// <summary>
        /// Records the title of each notification shown.
        /// </summary>
        private class Notices : TimedNotificationManager, IManagedNotificationManager
        {
            public readonly List<string> Titles = new();
            public Notices() : base(new Window()) { }
            /// <summary>
            /// Listing IManagedNotificationManager again makes this new Show its implementation, so
            /// calls through the interface record the title instead of showing anything.
            /// </summary>
            public new void Show(object content) => Titles.Add(((NotificationViewModel) content).Title);
        }

        [AvaloniaFact]
        public async Task ADownloadOrAuditThatCannotReachTheServerIsReportedAsFailed()
        {
            // An unreachable server makes both the download and the audit fail.
            TestSupport.UpdateConfig(config => config.SettingsInformation.ServerUrl = "http://127.0.0.1:1/");
            var notices = new Notices();
            var model = new MainWindowViewModel {NotificationManager = notices};
            model.DownloadDoc(5);
            model.DownloadAudit(5, new MenuCallback());
            await WaitFor(() => notices.Titles.Count == 2);
            // Each failure shows one notification; sorting makes the order in which they finish
            // irrelevant.
            Assert.Equal(new[] {"Audit Failed to Load", "Error"}, notices.Titles.Order());
        }
    }
}
