/*
 * Shows one document's audit activities in a window dragged by its TopBar, with a data context
 * that holds the activity list and a DocID caption.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Translations;
using ReactiveUI;

namespace LorriNex.Home.Views
{
    public class AuditWindow : Window
    {
        /// <summary>
        /// Chains to the main constructor, so the window shows DocID: 0 with a null activity list.
        /// </summary>
        public AuditWindow() : this(0, null)
        {
        }

        public AuditWindow(int docId = 0, List<ActivityField> auditData = null)
        {
            InitializeComponent();
            
            var border = this.FindControl<Border>("TopBar");
            border.PointerPressed += (o, e) => BeginMoveDrag(e);

            DataContext = new AuditWindowDataContext
            {
                Activities = auditData,
                DisplayName = string.Format("DocID: {0}", docId)
            };
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
        
        public void LaunchMaps(string location)
        {
            // Expects two comma-separated parts: "51.5, -0.12" opens a map search for 51.5,-0.12,
            // and any parts after the second are ignored.
            var coords = location.Split(",");
            NetworkUtils.OpenUri("http://maps.google.com/maps?q=" + coords[0].Trim() + "," + coords[1].Trim());
        }
        
        public void CloseWindow()
        {
            Close();
        }

        private void WindowBorder_OnPointerPressed(object o, PointerPressedEventArgs e)
        {
            BeginMoveDrag(e);
        }
    }
}
