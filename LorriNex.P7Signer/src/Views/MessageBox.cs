/*
 * Builds a message window with a button set chosen by the caller and returns the clicked button's
 * result through a task. Show creates the window, fills its title and text, adds one styled button
 * per option, and completes the task when the window closes. A shared local result starts as a
 * default; a button click overwrites it, so closing the window any other way reports the default.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;
using Avalonia.Media.Imaging;
using Avalonia.Interactivity;
using LorriNex.Translations;
using Avalonia.Input;
using LorriNex.P7Signer.Models;
using LorriNex.P7Signer.ViewModels;

namespace LorriNex.P7Signer.Views {
    partial class MessageBox : Window {
        public MessageBox() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The task completes only when the window closes, not when ShowDialog or Show returns.
        /// With a null parent the window is shown without an owner.
        /// </summary>
        public static Task<MessageBoxResult> Show(Window? parent, string text, string? title, MessageBoxButtons buttons = MessageBoxButtons.Ok) {
            var msgBox = new MessageBox() {
                Title = title,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };

            // Pressing anywhere on the Panel grid starts a window drag, so the window can be moved
            // by its body.
            msgBox.FindControl<Grid>("Panel").PointerPressed += (object o, PointerPressedEventArgs e) => {
                msgBox.BeginMoveDrag(e);
            };
            
            // A null title leaves the title text null.
            msgBox.FindControl<TextBlock>("TitleText").Text = title?.ToUpper(CultureInfo.CurrentCulture);
            msgBox.FindControl<TextBlock>("Text").Text = text;
            var buttonPanel = msgBox.FindControl<StackPanel>("Buttons");

            // Ok is the fallback when no added button is marked default, as with the single Okay
            // button.
            MessageBoxResult res = MessageBoxResult.Ok;

            // Ok and Yes get accept styling. Each default-marked button overwrites res, so the
            // last one added wins; for example, YesNoCancel marks No and then Cancel, so closing
            // without a click gives Cancel.
            void Add(string caption, MessageBoxResult r, bool def) {
                var accept = r == MessageBoxResult.Ok || r == MessageBoxResult.Yes;
                var border = new Border {
                    Classes = { accept ? "ButtonBorderAccept" : "ButtonBorder" }
                };
                var b = new Button(){
                    Content = caption
                };
                if(accept)
                    b.Classes.Add("Accept");
                // The result is recorded before Close so the Closed handler reports it.
                b.Click += (_,__) => {
                    res = r;
                    msgBox.Close();
                };
                border.Child = b;
                buttonPanel.Children.Add(border);
                if(def)
                    res = r;
            }

            switch(buttons) {
                case MessageBoxButtons.Ok:
                // Any unlisted enum value falls back to a single Okay button.
                default:
                    Add(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    break;
                case MessageBoxButtons.OkCancel:
                    Add(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    Add(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesCancel:
                    Add(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    Add(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesNo:
                    Add(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    Add(LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    Add(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    Add(LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    Add(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;
                case MessageBoxButtons.Cancel:
                    Add(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;

            } 
            
            var tcs = new TaskCompletionSource<MessageBoxResult>();
            // Closed fires whether a button or the window frame closed it, and publishes whatever
            // res holds then.
            msgBox.Closed += (_, _) => {
                tcs.TrySetResult(res);
            };
            
            if(parent != null)
                msgBox.ShowDialog(parent);
            else
                msgBox.Show();

            return tcs.Task;
        }
    }
}
