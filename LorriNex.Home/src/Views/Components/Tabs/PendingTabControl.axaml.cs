/*
 * Code behind a tab that lists documents awaiting the user's action, backed by a view model
 * resolved through Bootstrapper. Search text goes to the view model on each key release. Bulk sign
 * and reject filter UserPendingDocs and confirm through MainMenuCallback. They then start one
 * request per document in parallel, with a shared callback that counts answers under a lock and
 * refreshes the view model once all have answered. Selecting a row expands a preview panel in its
 * details; PreviewedRow and PreviewPageNum hold the shown row and page, and page navigation, zoom
 * and PreviewClose all act on that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.PanAndZoom;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using Avalonia.VisualTree;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Functions.Documents;
using LorriNex.Home.Models;
using LorriNex.Home.ViewModels;
using LorriNex.Translations;

namespace LorriNex.Home.Views.Components.Tabs {
	public class PendingTabControl : UserControl
	{
		/// <summary>
		/// Resolved once in the constructor and also exposed as ViewModel and set as DataContext,
		/// so bindings and the methods here share one instance.
		/// </summary>
		private readonly ViewModels.Components.PendingViewModel _viewModel;

		private DataGrid PendingDocumentDataGrid { get; }
		/// <summary>
		/// The row whose preview panel is open, or null when none is; ExpandPreview sets it and
		/// PreviewClose clears it on the UI thread.
		/// </summary>
		private DataGridRow? PreviewedRow { get; set; }
		/// <summary>
		/// 1-based page shown in the preview; LoadPreviewImage sets it to 1 when reset is true, and
		/// the navigate methods keep it within 1 and PageCountField.
		/// </summary>
		private int PreviewPageNum { get; set; }

		private TextBox SearchBox { get; }
		private Image RefreshButtonImage { get; }

		public IDocumentListViewModel ViewModel
		{
			get
			{
				return _viewModel;
			}
		}
		/// <summary>
		/// Optional; when null, every confirmation counts as refused, so no sign or reject starts,
		/// and error dialogs are skipped.
		/// </summary>
		public Interfaces.IMainMenuCallback? MainMenuCallback
		{
			get;
			set;
		}
		/// <summary>
		/// Handed to single-document sign and approve in ActionItem, whereas the bulk paths build
		/// their own counting callbacks.
		/// </summary>
		public Interfaces.IDocumentActionsCallback DocumentActionsCallback
		{
			get;
			set;
		}

		public string ClosePreview { get => LanguageUtils.Translated("Msg_ClosePreview", "Close Preview"); }


		public PendingTabControl()
		{
			InitializeComponent();

			// Must be resolved before the next line, which hands it to DataContext for the
			// bindings.
			_viewModel = Bootstrapper.Resolve<ViewModels.Components.PendingViewModel>();
			DataContext = ViewModel;

			// Lookups by name must match the XAML loaded by InitializeComponent, which is why that
			// call comes first.
			PendingDocumentDataGrid = this.FindControl<DataGrid>("PendingDocumentDataGrid");
			RefreshButtonImage = this.FindControl<Image>("PendingRefreshButtonImage");

			SearchBox = this.FindControl<TextBox>("SearchBox");
			// Selecting a row opens its preview in the row details; clearing the selection does nothing.
			PendingDocumentDataGrid.SelectionChanged += (sender, args) =>
				ExpandPreview((PendingDocumentDataGrid.SelectedItem as PendingDocumentEntity)?.DocIDField ?? -1);

			// Every key release reruns the search with the current text, null counting as empty;
			// Enter also moves focus to the grid before searching.
			SearchBox.KeyUp += (sender, args) =>
			{
				if (args.Key == Key.Enter)
				{
					PendingDocumentDataGrid.Focus();
					_viewModel.SearchUserDocuments(SearchBox.Text ?? "");
				}
				_viewModel.SearchUserDocuments(SearchBox.Text ?? "");
			};
		}

		/// <summary>
		/// The inversion runs on a pool thread so a long list does not block the UI.
		/// </summary>
		public async void InvertSelection()
		{
			await Task.Run(() => {
				_viewModel.InvertDocumentSelection();
			});
		}

		public async void SignSelectedDocuments()
		{
			// Only selected documents whose required action is Sign; selected documents needing
			// approval or viewing are left out.
			List<PendingDocumentEntity> docsToSign = _viewModel.UserPendingDocs.Where(entity => entity.Selected && entity.ActionRequired == LorriNex.Core.Enums.DocumentActions.Sign).ToList();
			// True only when none has fields to fill; with three documents of which one has
			// HasFieldsField set, it is false and the second dialog appears.
			bool autoSignAvailable = !docsToSign.Any(entity => entity.HasFieldsField);
			if (docsToSign.Count > 0)
			{
				// Short-circuits: with no MainMenuCallback the result is false and nothing is
				// signed.
				bool confirmResult = MainMenuCallback != null && await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_ConfirmAllDocSign", "Are you sure you want to sign these documents?"), string.Empty, MessageBoxButtons.YesCancel) == MessageBoxResult.Yes;

				if (confirmResult)
				{
					if (autoSignAvailable)
					{
						await Task.Run(() => {
							SignDocumentsList(docsToSign);
						});
					}
					else
					{
						// The documents without fields, which can be signed with no input from the
						// user.
						List<PendingDocumentEntity> docsToAutoSign = docsToSign.Where(entity => !entity.HasFieldsField).ToList();

						// Yes opens each document with fields for manual handling and signs the
						// rest, No signs only the rest, and Cancel signs nothing; with five
						// documents of which two have fields, Yes opens two and signs three, No
						// signs three.
						switch (await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_DocsNotAutoSignable", "Some documents cannot be signed automatically and require your attention. Would you like to open them in the online interface?"), LanguageUtils.Translated("Msg_GenericWarning", "Warning"), MessageBoxButtons.YesNoCancel))
						{
							case MessageBoxResult.Cancel:
								return;
							case MessageBoxResult.Yes:
								await Task.Run(() => {
									foreach (PendingDocumentEntity entity in docsToSign.Where(entity => entity.HasFieldsField))
									{
										DocumentFunctions.ViewDocument(entity.DocIDField);
									}
									SignDocumentsList(docsToAutoSign);
								});
								break;
							case MessageBoxResult.No:
								await Task.Run(() => {
									SignDocumentsList(docsToAutoSign);
								});
								break;
						}
					}
				}
			}
			else
			{
				// Not awaited, as nothing follows the error dialog.
				MainMenuCallback?.ShowGenericDialog(LanguageUtils.Translated("Msg_NoDocsPresentSign", "No signable documents are present"), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
			}
		}

		public async void SignAllDocuments()
		{
			// This is basically the same as SignSelectedDocuments, but instead filters directly for ActionRequired.Sign
			List<PendingDocumentEntity> docsToSign = _viewModel.UserPendingDocs.Where(entity => entity.ActionRequired == LorriNex.Core.Enums.DocumentActions.Sign).ToList();
            bool autoSignAvailable = !docsToSign.Any(entity => entity.HasFieldsField);
            if (docsToSign.Count > 0)
            {
                // With no MainMenuCallback this is false, so nothing is signed.
                bool confirmResult = MainMenuCallback != null && await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_ConfirmAllDocSign", "Are you sure you want to sign these documents?"), string.Empty, MessageBoxButtons.YesCancel) == MessageBoxResult.Yes;

				if (confirmResult)
				{
					if (autoSignAvailable) // no checkboxes available documents, no worries
					{
						await Task.Run(() => {
							SignDocumentsList(docsToSign);
						});
					}
					else // some checkbox available documents
					{
						List<PendingDocumentEntity> docsToAutoSign = docsToSign.Where(entity => !entity.HasFieldsField).ToList();

						switch (await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_DocsNotAutoSignable", "Some documents cannot be signed automatically and require your attention. Would you like to open them in the online interface?"), LanguageUtils.Translated("Msg_GenericWarning", "Warning"), MessageBoxButtons.YesNoCancel))
						{
							case MessageBoxResult.Cancel:
                                return;
							case MessageBoxResult.Yes:
								await Task.Run(() => {
									foreach (PendingDocumentEntity entity in docsToSign.Where(entity => entity.HasFieldsField))
									{
										DocumentFunctions.ViewDocument(entity.DocIDField);
									}
									SignDocumentsList(docsToAutoSign);
								});
								break;
							case MessageBoxResult.No:
								await Task.Run(() => {
									SignDocumentsList(docsToAutoSign);
								});
								break;
						}
					}
				}
			}
			else
			{
				MainMenuCallback?.ShowGenericDialog(LanguageUtils.Translated("Msg_NoDocsPresentSign", "No signable documents are present"), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
			}
		}

		/// <summary>
		/// Closes any open preview first, then starts the download through the main window view
		/// model and shows a three-second notice.
		/// </summary>
		public async void DownloadItem(int docId)
		{
			PreviewClose();
			Bootstrapper.Resolve<MainWindowViewModel>().DownloadDoc(docId);
			Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
			{
				Expiration = TimeSpan.FromSeconds(3),
				Title = LanguageUtils.Translated("Msg_Downloading", "Downloading"),
			});
		}

		/// <summary>
		/// Closes any open preview first, then requests the audit through the main window view
		/// model and shows a three-second notice.
		/// </summary>
		public async void AuditItem(int docId)
		{
			PreviewClose();
			Bootstrapper.Resolve<MainWindowViewModel>().DownloadAudit(docId, MainMenuCallback);
			Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
			{
				Expiration = TimeSpan.FromSeconds(3),
				Title = LanguageUtils.Translated("Msg_LoadingAudit", "Loading Document Audit, please wait."),
			});
		}

		public async void RejectSelectedDocuments()
		{
			// Takes every selected document, whatever its required action.
			List<PendingDocumentEntity> docsToReject = _viewModel.UserPendingDocs.Where(entity => entity.Selected).ToList();
			if (docsToReject.Count > 0)
			{
				bool confirmResult = MainMenuCallback != null && await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_ConfirmAllDocReject"), string.Empty, MessageBoxButtons.YesCancel) == MessageBoxResult.Yes;

				if (confirmResult)
				{
					await Task.Run(() => {
						RejectDocumentsList(docsToReject);
					});
				}
			}
			else
			{
				MainMenuCallback?.ShowGenericDialog(LanguageUtils.Translated("Msg_NoDocsPresentAction"), LanguageUtils.Translated("Msg_GenericError"), MessageBoxButtons.Ok);
			}
		}


		public async void RejectAllDocuments()
		{
			// A null list becomes empty, which leads to the error dialog.
			List<PendingDocumentEntity> docsToReject = _viewModel.UserPendingDocs ?? new List<PendingDocumentEntity>();
			if (docsToReject.Count > 0)
			{
				bool confirmResult = MainMenuCallback != null && await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_ConfirmAllDocReject"), string.Empty, MessageBoxButtons.YesCancel) == MessageBoxResult.Yes;

				if (confirmResult)
				{
					await Task.Run(() => {
						RejectDocumentsList(docsToReject);
					});
				}
			}
			else
			{
				MainMenuCallback?.ShowGenericDialog(LanguageUtils.Translated("Msg_NoDocsPresentAction"), LanguageUtils.Translated("Msg_GenericError"), MessageBoxButtons.Ok);
			}
		}
		/// <summary>
		/// Starts one sign workflow per document and returns without waiting; completion is found
		/// in the callback by counting answers against totalDocs, and only the last answer clears
		/// SigningBusy.
		/// </summary>
		private void SignDocumentsList(IReadOnlyCollection<PendingDocumentEntity> docsToSign)
		{
			if (docsToSign.Count == 0) return; // no document would answer and end the busy state
			// Both flags are set before any request starts, so no response can arrive before them.
			_viewModel.SigningBusy = true;
			_viewModel.Loaded = false;
			var totalDocs = docsToSign.Count;
			var signedDocs = 0;
			var erroredDocs = 0;
			var errorMessages = "";
			var responseLock = new object();
			DocumentActionsLambda callback = new DocumentActionsLambda(response => {
				// Responses arrive on pool threads at once, so each is counted under the lock.
				lock (responseLock)
				{
					// An answer counts as success when its ResultField contains "success" in any
					// letter case; any other answer is an error and its text is appended to the
					// report.
					if (response.ResultField.ToLowerInvariant().Contains("success"))
						signedDocs++;
					else
					{
						erroredDocs++;
						errorMessages = errorMessages + response.ResultField + "\n";
					}

					// With four documents, after three successes and one error the sum reaches 4:
					// busy clears, the view model updates and one dialog lists the single error
					// text.
					if ((signedDocs + erroredDocs) >= totalDocs)
					{
						_viewModel.SigningBusy = false;
						_viewModel?.TriggerUpdate();

						if (erroredDocs > 0)
						{
							MainMenuCallback?.ShowGenericDialog(LanguageUtils.Translated("Msg_SignError", "An error occurred while trying to sign the document") + "\n\n" + errorMessages, LanguageUtils.Translated("Msg_GenericError"), MessageBoxButtons.Ok);
						}
					}
				}
			}, null, null);

			// Task.WaitAll(t1,t2) is for queued tasks, so a parallized foreach loop is better
			docsToSign.AsParallel().ForAll(async entity => await DocumentFunctions.SignDocumentWorkflow(entity.DocIDField, callback));
		}

		/// <summary>
		/// Same counting scheme as SignDocumentsList, but the handler sits in the third slot of the
		/// callback, no busy flag is set, and errors produce one generic message without their
		/// texts.
		/// </summary>
		private void RejectDocumentsList(IReadOnlyCollection<PendingDocumentEntity> docsToReject)
		{
			var totalDocs = docsToReject.Count;
			var rejectedDocs = 0;
			var erroredDocs = 0;
			var responseLock = new object();
			DocumentActionsLambda callback = new DocumentActionsLambda(null, null, response => {
				// Responses arrive on pool threads at once, so each is counted under the lock.
				lock (responseLock)
				{
					if (response.ResultField.ToLowerInvariant().Contains("success"))
						rejectedDocs++;
					else
					{
						erroredDocs++;
					}

					// With two documents that both succeed, the second answer triggers the update
					// and no dialog is shown.
					if ((rejectedDocs + erroredDocs) >= totalDocs)
					{
						_viewModel?.TriggerUpdate();

						if (erroredDocs > 0)
						{
							MainMenuCallback?.ShowGenericDialog(LanguageUtils.Translated("Msg_SomethingWrong"), LanguageUtils.Translated("Msg_GenericError"), MessageBoxButtons.Ok);
						}
					}
				}
			});

			// Task.WaitAll(t1,t2) is for queued tasks, so a parallized foreach loop is better
			docsToReject.AsParallel().ForAll(async entity => await DocumentFunctions.RejectDocument(entity.DocIDField, callback));
		}

		/// <summary>
		/// Acts on the ActionRequired of the document with this id and returns silently for an
		/// unknown id. Sign asks for confirmation and then opens a document with fields after an OK
		/// instead of signing it. Approve runs without confirmation, and View opens the document.
		/// </summary>
		public async void ActionItem(int docId)
		{
			if (_viewModel.UserPendingDocs.All(entity => entity.DocIDField != docId)) return;

			PendingDocumentEntity? doc = _viewModel.UserPendingDocs?.Find(item => item.DocIDField == docId);
			if (doc == null) return;
			// The preview is closed before any dialog or action starts.
			PreviewClose();

			if (doc.ActionRequired == LorriNex.Core.Enums.DocumentActions.Sign)
			{
				bool confirmResult = MainMenuCallback != null && await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_Sign"), string.Empty, MessageBoxButtons.YesCancel) == MessageBoxResult.Yes;

				if (confirmResult)
				{
					if (doc.HasFieldsField)
					{
						if (await MainMenuCallback.ShowGenericDialog(LanguageUtils.Translated("Msg_DocNotAutoSignable"), LanguageUtils.Translated("Msg_GenericWarning"), MessageBoxButtons.OkCancel) == MessageBoxResult.Ok)
							DocumentFunctions.ViewDocument(doc.DocIDField);
					}
					else
					{
						await Task.Run(() => DocumentFunctions.SignDocumentWorkflow(doc.DocIDField, DocumentActionsCallback));
					}
				}
			}
			else if (doc.ActionRequired == LorriNex.Core.Enums.DocumentActions.Approve)
			{
				await Task.Run(() => DocumentFunctions.ApproveDocument(doc.DocIDField, DocumentActionsCallback));
			}
			else if (doc.ActionRequired == LorriNex.Core.Enums.DocumentActions.View)
			{
				ViewItem(docId);
			}
		}

		/// <summary>
		/// Shows a three-second error notice when ViewDocument reports false.
		/// </summary>
		private void ViewItem(int docId)
		{
			if (!DocumentFunctions.ViewDocument(docId))
			{
				Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
				{
					Expiration = TimeSpan.FromSeconds(3),
					Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
					Message = LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
				});
			}
		}

		/// <summary>
		/// Walks the grid's rows presenter for the realized row whose entity has docId, so only
		/// rows present in the visual tree are found. Ids of 0 or below, such as the -1 from a
		/// cleared selection, do nothing.
		/// </summary>
		private async Task ExpandPreview(int docId = -1)
		{
			if(docId > 0 && PendingDocumentDataGrid != null) {
				var children = PendingDocumentDataGrid
					.GetVisualDescendant<DataGridRowsPresenter>()?.Children
					.Where(child => child is DataGridRow and { DataContext: PendingDocumentEntity });

				if(children != null) {
					foreach(DataGridRow row in children) {
						if(row.DataContext is PendingDocumentEntity pending && pending.DocIDField == docId) {
							// Collapses the row previewed until now; it is read here, as PreviewedRow
							// may be the new row by the time the posted action runs.
							DataGridRow? previewedRow = PreviewedRow;
							Dispatcher.UIThread.Post(() => {
								var grid = previewedRow?.GetVisualDescendant<Grid>("PreviewGrid");
								if(grid != null) {
									grid.Classes.Remove("Open");
									grid.Classes.Add("Close");
									grid.Height = 0;
								}
							});
							// Choosing the row already previewed closes it instead of reopening;
							// no previewed row counts as id 0, which never matches since docId is
							// above 0 here.
							if (((PreviewedRow?.DataContext as PendingDocumentEntity)?.DocIDField ?? 0) ==
							    pending.DocIDField)
							{
								PreviewClose();
							}
							else
							{
								// Assign to other DataGridRow, load preview
								PreviewedRow = row;
								// load generic row preview
								Dispatcher.UIThread.Post(() => {
									// The Open class toggles the panel: an open one closes, and a
									// closed one opens, resets its zoom and loads the first page.
									Grid? previewGrid = PreviewedRow.GetVisualDescendant<Grid>("PreviewGrid");
									if (previewGrid != null)
									{
										if (previewGrid.Classes.Contains("Open"))
										{
											previewGrid.Classes.Remove("Open");
											previewGrid.Classes.Add("Close");
											previewGrid.Height = 0;
										}
										else
										{
											previewGrid.Classes.Remove("Close");
											previewGrid.Classes.Add("Open");
											// NaN gives the panel automatic height, so it sizes to
											// its content.
											previewGrid.Height = double.NaN;
											previewGrid.GetVisualDescendant<ZoomBorder>("zoomBorder")?.Reset();
											LoadPreviewImage(docId);
										}
									}
								});
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fetches one page as a base64 image through the API, using the user token, the entry
		/// assembly's name and version and the install id. It decodes the page into a Bitmap and
		/// places it in the previewed row only if that row still shows docId. Any exception, or a
		/// missing image control, shows a five-second notice and closes the preview.
		/// </summary>
		private async void LoadPreviewImage(int docId, bool reset = true)
		{
			// reset controls
			try {
				if(reset) PreviewPageNum = 1;

				GetDocumentThumbnailRequest req = new GetDocumentThumbnailRequest {
					TokenField = Bootstrapper.Resolve<LorriNexConfig>().UserInfo.TokenField,
					DocIDField = docId,
					PageNumberField = PreviewPageNum,
				};
				var thumbnail = await ApiHelper.GetLorriNexApi().GetDocumentThumbnail(req, Assembly.GetEntryAssembly()?.GetName().Name ?? "", Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
					Bootstrapper.Resolve<LorriNexConfig>().InstallId);
				Bitmap bitmap = new Bitmap(new System.IO.MemoryStream(thumbnail.EncodedImageField
						.FromBase64()
					)
				);

				PendingDocumentEntity? entity = PreviewedRow?.DataContext as PendingDocumentEntity;
				if(entity?.DocIDField != docId) return; // at this point in time user may have switched to another item already

				// Removing Loader ends the loading look, which PreviewClose adds back for the next
				// opening.
				if(PreviewedRow?.GetVisualDescendant<Image>("PreviewImage") is { } image) {
					image.Source = bitmap;
					image.Classes.Remove("Loader");
					TextBlock? pageNumberText = PreviewedRow?.GetVisualDescendant<TextBlock>("PreviewPageNumber");
					if(pageNumberText != null) {
						// For page 2 of a five-page document the default text reads "Page 2 of 5".
						pageNumberText.Text = LanguageUtils.Translated("Msg_PageNumber", "Page [A] of [B]").Replace("[A]", $"{PreviewPageNum}").Replace("[B]", $"{entity.PageCountField}");
					}
				}else {
					Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
					{
						Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
						Message = LanguageUtils.Translated("Msg_PreviewLoadFailed", "Preview failed to load. Please try again later."),
						Expiration = TimeSpan.FromSeconds(5)
					});
					PreviewClose();
				}
			}catch(Exception) {
				Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
				{
					Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
					Message = LanguageUtils.Translated("Msg_PreviewLoadFailed", "Preview failed to load. Please try again later."),
					Expiration = TimeSpan.FromSeconds(5)
				});
				PreviewClose();
			}
		}

		/// <summary>
		/// All work is posted to the UI thread, so callers on any thread may use it. With instant
		/// set, the Close class is not added and only the height is zeroed. Clearing the selection
		/// raises SelectionChanged with -1, which ExpandPreview ignores.
		/// </summary>
		public void PreviewClose(bool instant = false)
		{
			Dispatcher.UIThread.Post(async () => {
				if(PendingDocumentDataGrid != null) {
					PendingDocumentDataGrid.SelectedItem = null; // select nothing, nothing may be previewed
				}

				// Controlled no-preview state - closing any possibly open doc, without collapsing any other DataGridRow
				if(PreviewedRow?.GetVisualDescendant<Grid>("PreviewGrid") is { } grid) {
					PreviewedRow?.GetVisualDescendant<Image>("PreviewImage")?.Classes.Add("Loader");

					grid.Classes.Remove("Open");
					if(!instant)
						grid.Classes.Add("Close");

					grid.Height = 0;
					// The details presenter's content height is zeroed too, so the row's details
					// area reports no height.
					if(grid.GetVisualParent<DataGridDetailsPresenter>() is { } detailsPresenter)
						detailsPresenter.ContentHeight = 0;
					// Cleared only when the panel was found; otherwise PreviewedRow keeps its
					// value.
					PreviewedRow = null;
				}
			});
		}

		public void PreviewZoomIn()
		{
			try
			{
				ZoomBorder? zoomBorder = PreviewedRow?.GetVisualDescendant<ZoomBorder>("zoomBorder");
				Image? image = PreviewedRow?.GetVisualDescendant<Image>("PreviewImage");

				if (image != null)
				{
					// Zoom centers on the middle of the image's desired size; PreviewZoomOut uses
					// the same point with a delta of -8, and any exception is ignored.
					double middleX = image.DesiredSize.Width / 2;
					double middleY = image.DesiredSize.Height / 2;

					zoomBorder?.ZoomDeltaTo(8, middleX, middleY);
				}
			}
			catch (Exception)
			{
				// ignored
			}
		}
		public void PreviewZoomOut()
		{
			try
			{
				ZoomBorder? zoomBorder = PreviewedRow?.GetVisualDescendant<ZoomBorder>("zoomBorder");
				Image? image = PreviewedRow?.GetVisualDescendant<Image>("PreviewImage");

				if (image != null)
				{
					double middleX = image.DesiredSize.Width / 2;
					double middleY = image.DesiredSize.Height / 2;

					zoomBorder?.ZoomDeltaTo(-8, middleX, middleY);
				}
			}
			catch (Exception)
			{
				// ignored
			}
		}

		public void PreviewNavigateBack()
		{
			// Page 1 cannot go back; the reload passes reset false to keep the new page, and takes
			// the id from the selected item, or 0 when there is none.
			if (PreviewPageNum <= 1) return;
			PreviewPageNum--;
			LoadPreviewImage((PendingDocumentDataGrid?.SelectedItem as PendingDocumentEntity)?.DocIDField ?? 0, false);
		}

		public void PreviewNavigateForward()
		{
			// Stops at the last page: with PageCountField 3 on page 3 it returns without loading.
			if (!(PendingDocumentDataGrid?.SelectedItem is PendingDocumentEntity selected) || selected.PageCountField <= PreviewPageNum) return;
			PreviewPageNum++;
			LoadPreviewImage((PendingDocumentDataGrid?.SelectedItem as PendingDocumentEntity)?.DocIDField ?? 0, false);
		}

		/// <summary>
		/// Adds the Refresh class to the button image on the UI thread; StopRefresh removes it the
		/// same way.
		/// </summary>
		public void Refresh()
		{
			Dispatcher.UIThread.Post(() => {
				RefreshButtonImage?.Classes.Add("Refresh");
			});
		}

		public void StopRefresh()
		{
			Dispatcher.UIThread.Post(() => {
				RefreshButtonImage?.Classes.Remove("Refresh");
			});
		}

		/// <summary>
		/// Loads this control's XAML; the constructor's FindControl lookups depend on it having
		/// run.
		/// </summary>
		private void InitializeComponent()
		{
			AvaloniaXamlLoader.Load(this);
		}
	}
}
