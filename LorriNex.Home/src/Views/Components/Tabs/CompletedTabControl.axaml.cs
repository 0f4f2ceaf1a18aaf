/*
 * Drives the completed-documents tab: a data grid bound to a CompletedViewModel resolved from
 * Bootstrapper, a search box, and an inline preview shown inside the selected row's details area.
 * Selecting a row calls ExpandPreview, which collapses any earlier preview, opens the chosen row's
 * PreviewGrid and calls LoadPreviewImage to fetch a page thumbnail from the API. The paging and
 * zoom methods then act on that same row. PreviewedRow is the shared state that ties these steps
 * together, and PreviewClose resets it along with the grid selection. Most visual changes are
 * posted to the UI dispatcher, so they run after the calling code has returned.
 */
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Controls.PanAndZoom;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using Avalonia.Styling;
using Avalonia.Threading;
using Avalonia.VisualTree;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Functions.Documents;
using LorriNex.Home.Interfaces;
using LorriNex.Home.ViewModels;
using LorriNex.Home.ViewModels.Components;
using LorriNex.Translations;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace LorriNex.Home.Views.Components.Tabs
{
    public class CompletedTabControl : UserControl
    {
        /// <summary>
        /// Resolved once in the constructor and also used as the DataContext, so the XAML bindings
        /// and the code-behind work on the same instance.
        /// </summary>
        private readonly CompletedViewModel _viewModel;

        private Image RefreshButtonImage { get; }

        public IDocumentListViewModel ViewModel => _viewModel;

        /// <summary>
        /// Passed on to DownloadAudit when an audit is requested, so it should be set before
        /// AuditItem is called.
        /// </summary>
        public IMainMenuCallback MainMenuCallback { get; set; }

        private DataGrid CompletedDocumentDataGrid { get; }

        /// <summary>
        /// The row whose details area currently shows a preview, or null when none is open. It is
        /// set in ExpandPreview and cleared at the end of PreviewClose's posted work.
        /// </summary>
        private DataGridRow PreviewedRow { get; set; }

        /// <summary>
        /// One-based page of the previewed document; LoadPreviewImage resets it to 1 unless told
        /// otherwise.
        /// </summary>
        private int PreviewPageNum { get; set; }

        private TextBox SearchBox { get; }
        /// <summary>
        /// Translated label with an English fallback, for binding from the view.
        /// </summary>
        public string ClosePreview => LanguageUtils.Translated("Msg_ClosePreview", "Close Preview");

        public CompletedTabControl()
        {
            // Must run before the FindControl calls, because the named controls only exist once
            // the XAML is loaded.
            InitializeComponent();

            _viewModel = Bootstrapper.Resolve<CompletedViewModel>();
            DataContext = _viewModel;

            RefreshButtonImage = this.FindControl<Image>("CompletedRefreshButtonImage");
            CompletedDocumentDataGrid = this.FindControl<DataGrid>("CompletedDocumentDataGrid");
            SearchBox = this.FindControl<TextBox>("SearchBoxCompleted");
            // Selecting a row opens its preview in the row details; clearing the selection does nothing.
            CompletedDocumentDataGrid.SelectionChanged += (sender, args) =>
                ExpandPreview((CompletedDocumentDataGrid.SelectedItem as CompletedDocumentEntity)?.DocIDField ?? -1);

            // Every key release searches again with the current text, so the list filters while
            // typing; Enter also moves focus to the grid. A null Text is searched as an empty
            // string.
            SearchBox.KeyUp += (sender, args) =>
            {
                if (args.Key == Key.Enter)
                {
                    CompletedDocumentDataGrid.Focus();
                    _viewModel.SearchUserDocuments(SearchBox.Text ?? "");
                }

                _viewModel.SearchUserDocuments(SearchBox.Text ?? "");
            };
        }

        /// <summary>
        /// Posting through the dispatcher lets background code start the refresh indicator; the
        /// style class is added on the UI thread, and a missing image is skipped.
        /// </summary>
        public void Refresh()
        {
            Dispatcher.UIThread.Post(() => { RefreshButtonImage?.Classes.Add("Refresh"); }, DispatcherPriority.Normal);
        }

        public void StopRefresh()
        {
            Dispatcher.UIThread.Post(() => { RefreshButtonImage?.Classes.Remove("Refresh"); }, DispatcherPriority.Normal);
        }


        /// <summary>
        /// Any open preview is closed first, so the row details do not stay expanded while the
        /// download runs; the notification disappears after 3 seconds.
        /// </summary>
        public async void DownloadItem(int docId)
        {
            PreviewClose();
            Bootstrapper.Resolve<MainWindowViewModel>().DownloadDoc(docId);
            Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
            {
                Expiration = TimeSpan.FromSeconds(3),
                Title = LanguageUtils.Translated("Msg_Downloading", "Downloading")
            });
        }

        public async void AuditItem(int docId)
        {
            PreviewClose();
            Bootstrapper.Resolve<MainWindowViewModel>().DownloadAudit(docId, MainMenuCallback);
            Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel
            {
                Expiration = TimeSpan.FromSeconds(3),
                Title = LanguageUtils.Translated("Msg_LoadingAudit", "Loading Document Audit, please wait.")
            });
        }

        /// <summary>
        /// The inversion runs on a thread-pool thread rather than the UI thread.
        /// </summary>
        public async void InvertSelection()
        {
            await Task.Run(() => { _viewModel.InvertDocumentSelection(); });
        }

        /// <summary>
        /// Called without being awaited from SelectionChanged; ids of zero or below, such as the -1
        /// sent when the selection is cleared, do nothing.
        /// </summary>
        private async Task ExpandPreview(int docId = -1)
        {
            if (docId > 0)
            {
                // Only rows that currently exist as visual children of the rows presenter are
                // searched, so the target row must be realized for its preview to open.
                var dataRows = CompletedDocumentDataGrid?.GetVisualDescendant<DataGridRowsPresenter>()?.Children
                    .Where(child =>
                        child is DataGridRow row && row.DataContext is CompletedDocumentEntity);

                if (dataRows != null)
                {
                    foreach (var child in dataRows)
                    {
                        if (child is DataGridRow row && row.DataContext is CompletedDocumentEntity entity)
                        {
                            if (entity.DocIDField != docId) continue;

                            // The row previewed until now is read here, as PreviewedRow may be the
                            // new row by the time the posted collapse runs.
                            var previewedRowOld = PreviewedRow;
                            Dispatcher.UIThread.Post(() =>
                            {
                                Grid previewGridOld = previewedRowOld?.GetVisualDescendant<Grid>("PreviewGrid");
                                if (previewGridOld != null)
                                {
                                    previewGridOld.Classes.Remove("Open");
                                    previewGridOld.Classes.Add("Close");
                                    previewGridOld.Height = 0;
                                }
                            });

                            // Choosing the row that is already previewed works as a toggle: the
                            // preview closes and nothing reopens. PreviewClose clears the
                            // selection, which fires SelectionChanged with -1 and therefore does
                            // nothing further.
                            if ((PreviewedRow?.DataContext as CompletedDocumentEntity)?.DocIDField == docId)
                            {
                                PreviewClose();
                                continue;
                            }

                            PreviewedRow = row;

                            // PreviewedRow is read when this posted work runs, not when it is
                            // queued.
                            Dispatcher.UIThread.Post(() =>
                            {
                                var previewGrid = PreviewedRow.GetVisualDescendant<Grid>("PreviewGrid");
                                if (previewGrid is null) return;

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
                                    // NaN height lets the grid size to its content again after
                                    // being collapsed to 0.
                                    previewGrid.Height = double.NaN;
                                    // The zoom is reset so each newly opened preview starts
                                    // unzoomed.
                                    previewGrid.GetVisualDescendant<ZoomBorder>("zoomBorder")?.Reset();

                                    LoadPreviewImage(docId);
                                }
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With reset true (a newly opened preview) the request is for page 1; the paging methods
        /// pass false so the page they just set is kept.
        /// </summary>
        private async void LoadPreviewImage(int docId, bool reset = true)
        {
            try
            {

                if (reset)
                {
                    PreviewPageNum = 1;
                }

                var request = new GetDocumentThumbnailRequest()
                {
                    TokenField = Bootstrapper.Resolve<LorriNexConfig>().UserInfo.TokenField,
                    DocIDField = docId,
                    PageNumberField = PreviewPageNum
                };
                // The entry assembly's name and version are sent with the install id, and an empty
                // string is sent when they are unavailable.
                var result = await ApiHelper.GetLorriNexApi().GetDocumentThumbnail(request,
                    Assembly.GetEntryAssembly()?.GetName().Name ?? "",
                    Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
                    Bootstrapper.Resolve<LorriNexConfig>().InstallId);

                Bitmap bitmap = new Bitmap(new MemoryStream(StringExtensions.FromBase64(result.EncodedImageField)));
                // The await above may finish after the user has moved to another row or closed the
                // preview; if PreviewedRow no longer shows docId, the image is dropped.
                var entity = PreviewedRow?.DataContext as CompletedDocumentEntity;
                if (entity?.DocIDField != docId)
                    return;

                Image previewImage = PreviewedRow?.GetVisualDescendant<Image>("PreviewImage");

                if (previewImage is null)
                {
                    Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(
                        new NotificationViewModel()
                        {
                            Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
                            Message = LanguageUtils.Translated("Msg_PreviewLoadFailed",
                                "Preview failed to load. Please try again later."),
                            Expiration = TimeSpan.FromSeconds(5)
                        });
                    PreviewClose();
                    return;
                }

                previewImage.Source = bitmap;
                // Removing the Loader class switches the image from its loading state to the
                // fetched page; PreviewClose adds the class back.
                previewImage.Classes.Remove("Loader");

                TextBlock previewPageNumber = PreviewedRow?.GetVisualDescendant<TextBlock>("PreviewPageNumber");

                if (previewPageNumber is not null)
                {
                    // For example, page 2 of a 5-page document becomes "Page 2 of 5" with the
                    // English fallback text.
                    previewPageNumber.Text = LanguageUtils.Translated("Msg_PageNumber", "Page [A] of [B]")
                        .Replace("[A]", PreviewPageNum.ToString()).Replace("[B]", entity.PageCountField.ToString());
                }
            }
            catch (Exception e)
            {
                // Any failure, including a bad API result or undecodable image data, shows the
                // error and closes the preview instead of leaving it half open.
                Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(
                    new NotificationViewModel()
                    {
                        Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
                        Message = LanguageUtils.Translated("Msg_PreviewLoadFailed",
                            "Preview failed to load. Please try again later."),
                        Expiration = TimeSpan.FromSeconds(5)
                    });
                PreviewClose();
            }
        }

        /// <summary>
        /// All work is posted to the UI thread, so callers on any thread may call this; the
        /// collapse happens after the caller returns.
        /// </summary>
        public void PreviewClose(bool instant = false)
        {
            Dispatcher.UIThread.Post(() =>
            {
                // Clearing the selection here fires SelectionChanged with -1, which ExpandPreview
                // ignores.
                CompletedDocumentDataGrid.SelectedItem = null;
                var previewGrid = PreviewedRow?.GetVisualDescendant<Grid>("PreviewGrid");
                var previewImage = PreviewedRow?.GetVisualDescendant<Image>("PreviewImage");
                if (previewGrid is null)
                    return;
                if (previewImage is not null)
                    previewImage.Classes.Add("Loader");
                previewGrid.Classes.Remove("Open");
                // The Close style class is added only when instant is false; with instant true,
                // the grid just loses Open and collapses to zero height.
                if (!instant)
                    previewGrid.Classes.Add("Close");

                previewGrid.Height = 0;

                // The details presenter height is zeroed as well, so the row shrinks back rather
                // than keeping the space of the preview.
                var detailsPresenter = previewGrid.GetVisualParent<DataGridDetailsPresenter>();

                if (detailsPresenter is not null)
                    detailsPresenter.ContentHeight = 0;
                // Cleared last, so the lookups above still find the row being closed.
                PreviewedRow = null;
            }, DispatcherPriority.Normal);
        }

        public void PreviewZoomIn()
        {
            try
            {
                var zoomBorder = PreviewedRow?.GetVisualDescendant<ZoomBorder>("zoomBorder");
                var img = PreviewedRow?.GetVisualDescendant<Image>("PreviewImage");

                if (img is not null)
                {
                    // Zoom is centred on the middle of the image's desired size; a 400 by 600
                    // image zooms around (200, 300).
                    var midW = img.DesiredSize.Width / 2;
                    var midH = img.DesiredSize.Height / 2;

                    zoomBorder?.ZoomDeltaTo(8, midW, midH);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Mirrors PreviewZoomIn with a negative delta, centred on the same point; exceptions are
        /// swallowed the same way.
        /// </summary>
        public void PreviewZoomOut()
        {
            try
            {
                var zoomBorder = PreviewedRow?.GetVisualDescendant<ZoomBorder>("zoomBorder");
                var img = PreviewedRow?.GetVisualDescendant<Image>("PreviewImage");

                if (img is not null)
                {
                    var midW = img.DesiredSize.Width / 2;
                    var midH = img.DesiredSize.Height / 2;

                    zoomBorder?.ZoomDeltaTo(-8, midW, midH);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Stops at page 1; from page 3 it loads page 2 without resetting the page count.
        /// </summary>
        public void PreviewNavigateBack()
        {
            if (PreviewPageNum <= 1)
            {
                return;
            }

            PreviewPageNum--;
            // The document id comes from the grid selection and falls back to 0 when nothing is
            // selected.
            LoadPreviewImage((CompletedDocumentDataGrid?.SelectedItem as CompletedDocumentEntity)?.DocIDField ?? 0,
                false);
        }

        /// <summary>
        /// Needs a selected document and stops at its last page: on page 4 of 5 it loads page 5,
        /// and on page 5 it does nothing.
        /// </summary>
        public void PreviewNavigateForward()
        {
            var currentDoc = CompletedDocumentDataGrid?.SelectedItem as CompletedDocumentEntity;
            if (currentDoc is not null)
            {
                if (PreviewPageNum >= currentDoc.PageCountField)
                {
                    return;
                }
            }
            else
            {
                return;
            }

            PreviewPageNum++;
            LoadPreviewImage(currentDoc.DocIDField, false);
        }


        /// <summary>
        /// ViewDocument returning false is treated as a failure and shown as a generic error for 3
        /// seconds.
        /// </summary>
        public void ViewItem(int docId)
        {
            if (!DocumentFunctions.ViewDocument(docId))
            {
                Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(new NotificationViewModel()
                {
                    Expiration = TimeSpan.FromSeconds(3),
                    Title = LanguageUtils.Translated("Msg_GenericError", "Error"),
                    Message = LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong")
                });
            }
        }


        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
