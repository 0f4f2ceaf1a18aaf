/*
 * Shows a message window loaded from its XAML layout, fills in the title, the text and a row of
 * localized buttons chosen by a MessageBoxButtons value, and returns the chosen result as a Task.
 * Show looks up named controls in the loaded layout, so the constructor must run
 * InitializeComponent before Show searches for them. The button clicks and the window's Closed
 * event share one captured result variable: a click writes it and closes the window, and Closed
 * completes the task with it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using LorriNex.XMLSigner.Models;
using System.Globalization;
using System.Threading.Tasks;

namespace LorriNex.XMLSigner.Views
{
    internal class MessageBox : Window
    {
        public MessageBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public static Task<MessageBoxResult> Show(Window parent, string text, string title, MessageBoxButtons buttons)
        {
            var msgBox = new MessageBox
            {
                Title = title,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            // Allow dragging the window by clicking anywhere on it
            msgBox.FindControl<Grid>("Panel").PointerPressed += (o, e) =>
            {
                msgBox.BeginMoveDrag(e);
            };

            // A null title leaves the header text null. The title is uppercased using the current
            // culture.
            msgBox.FindControl<TextBlock>("TitleText").Text = title?.ToUpper(CultureInfo.CurrentCulture);
            msgBox.FindControl<TextBlock>("Text").Text = text;

            var buttonPanel = msgBox.FindControl<StackPanel>("Buttons");

            // Starts as Ok, but any AddButton call with def true overwrites it. Closing the window
            // without a click therefore returns the last such button's result. For example,
            // YesNoCancel adds No and then Cancel as defaults, so it ends as Cancel.
            var res = MessageBoxResult.Ok;

            void AddButton(string caption, MessageBoxResult r, bool def)
            {
                var btnborder = 
                    new Border
                    {
                        Classes = { "ButtonBorder" }
                    };
                var btndef = 
                    new Border
                    {
                        Classes = { "ButtonBorderAccept" }
                    };

                var btnBtn = 
                    new Button
                    { 
                        Content = caption
                    };
                var btnAccept = 
                    new Button
                    {
                        Content = caption,
                        Classes = { "Accept" }
                    };
                // Ok and Yes get the Accept-styled button inside a ButtonBorderAccept border, and
                // every other result gets a plain button inside a ButtonBorder. Both button
                // variants and both borders are built on each call, but only one of each is used.
                var btn = (r != MessageBoxResult.Ok) && (r != MessageBoxResult.Yes) ? btnBtn : btnAccept;

                btn.Click += (_, __) =>
                {
                    // The result is stored before Close so that the Closed handler reads this
                    // click's value.
                    res = r;
                    msgBox.Close();
                };
                
                if ((r != MessageBoxResult.Ok) && (r != MessageBoxResult.Yes)) btnborder.Child = btn; else btndef.Child = btn;
                buttonPanel.Children.Add((r != MessageBoxResult.Ok) && (r != MessageBoxResult.Yes) ? btnborder : btndef);

                if (def)
                {
                    res = r;
                }
            }

            switch (buttons)
            {
                case MessageBoxButtons.Ok:
                // Unknown enum values fall through to the single Okay button.
                default:
                    AddButton(Translations.LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    break;
                case MessageBoxButtons.OkCancel:
                    AddButton(Translations.LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    AddButton(Translations.LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesCancel:                    
                    AddButton(Translations.LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    AddButton(Translations.LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButton(Translations.LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    AddButton(Translations.LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButton(Translations.LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    AddButton(Translations.LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    AddButton(Translations.LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.Cancel:
                    AddButton(Translations.LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
            }

            // The task completes when the window closes, not when ShowDialog returns. TrySetResult
            // does not throw if the task already has a result.
            var tcs = new TaskCompletionSource<MessageBoxResult>();
            msgBox.Closed += (_, _) =>
            {
                tcs.TrySetResult(res);
            };
            // With a parent, the window opens as a modal dialog owned by it. Without one, it opens
            // modeless, and the returned task still completes on close.
            if (parent != null)
            {
                msgBox.ShowDialog(parent);
            }
            else
            {
                msgBox.Show();
            }
            return tcs.Task;
        }
    }
}
