/*
 * Builds a message window from its XAML layout, fills in the title and text, adds buttons chosen
 * by a MessageBoxButtons value, and returns a task that completes when the window closes. A local
 * result variable is shared by every button handler and by the Closed handler. Clicking a button
 * stores that button's result and closes the window. Closing then completes the task with the
 * stored value.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;
using LorriNex.Translations;
using Avalonia;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using LorriNex.Home.Models;

namespace LorriNex.Home.Views.Components
{
    internal class MessageBox : Window
    {
        public MessageBox()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// The returned task completes only after the window closes, not when it is shown.
        /// </summary>
        public static Task<MessageBoxResult> Show(Window parent, string text, string title,
            MessageBoxButtons buttons = MessageBoxButtons.Ok)
        {
            var msgBox = new MessageBox
            {
                Title = title,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            // Pressing the pointer anywhere on the "Panel" grid starts a window move, so the
            // window can be dragged by that area.
            msgBox.FindControl<Grid>("Panel").PointerPressed += (o, e) => msgBox.BeginMoveDrag(e);
            // A null title leaves the title text null instead of throwing.
            msgBox.FindControl<TextBlock>("TitleText").Text = title?.ToUpper(CultureInfo.CurrentCulture);
            msgBox.FindControl<TextBlock>("Text").Text = text;
            var buttonPanel = msgBox.FindControl<StackPanel>("Buttons");

            // This stays Ok if the window is closed without clicking a button, for example by the
            // system close command.
            var res = MessageBoxResult.Ok;
            // Each button stores its result before calling Close, so the Closed handler below
            // reads the clicked value. The accept flag only chooses the style class, "Accept" or
            // "Cancel".
            Action<string, MessageBoxResult, bool> addButton = (buttonText, result, accept) =>
            {
                var button = new Button()
                {
                    Content = buttonText
                };
                button.Click += (_, __) =>
                {
                    res = result;
                    msgBox.Close();
                };
                button.Classes.Add(accept ? "Accept" : "Cancel");
                buttonPanel.Children.Add(button);
            };
            // A buttons value not listed here adds no buttons.
            switch (buttons)
            {
                case MessageBoxButtons.Ok:
                    addButton(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    break;

                case MessageBoxButtons.OkCancel:
                    addButton(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    addButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesCancel:
                    addButton(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    addButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesNo:
                    addButton(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    addButton(LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    addButton(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    addButton(LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    addButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.Cancel:
                    addButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
            }

            var tcs = new TaskCompletionSource<MessageBoxResult>();
            // TrySetResult does not throw if the task has already been completed.
            msgBox.Closed += (_, __) =>
            {
                tcs.TrySetResult(res);
            };
            // With a parent the window is shown as a dialog of that parent; otherwise it is shown
            // without an owner. Either way the result comes from tcs, not from the show call.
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
