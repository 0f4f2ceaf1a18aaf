/*
 * Avalonia user control that shows verification data and toggles tooltips on its issuer-name and
 * subject-name text blocks; through the toggle methods, at most one of the two tooltips is open.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using LorriNex.P7Signer.Models;

namespace LorriNex.P7Signer.Views.Components
{
	public class VerificationInfoContainer : UserControl
	{
		private TextBlock issuerControl;
		private TextBlock subjectControl;

		public VerificationInfoContainer()
		{
			InitializeComponent();
			// The lookups must follow InitializeComponent, because named elements exist only after
			// the XAML is loaded.
			this.issuerControl = this.FindControl<TextBlock>("IssuerName");
			this.subjectControl = this.FindControl<TextBlock>("SubjectName");
		}

		public VerificationInfoContainer(VerificationDataContainer dataContainer)
		{
			InitializeComponent();

			// Gives the XAML bindings their data source.
			this.DataContext = dataContainer;
			this.issuerControl = this.FindControl<TextBlock>("IssuerName");
			this.subjectControl = this.FindControl<TextBlock>("SubjectName");
		}

		private void InitializeComponent()
		{
			AvaloniaXamlLoader.Load(this);
		}

		public void ShowCa()
		{
			// A second call closes the tooltip it opened.
			if (ToolTip.GetIsOpen(issuerControl))
			{
				ToolTip.SetIsOpen(issuerControl, false);
			}
			else
			{
				ToolTip.SetIsOpen(issuerControl, true);
				// Opening the issuer tooltip closes the subject one.
				ToolTip.SetIsOpen(subjectControl, false);
			}
		}

		public void ShowCert()
		{
			if (ToolTip.GetIsOpen(subjectControl))
			{
				ToolTip.SetIsOpen(subjectControl, false);
			}
			else
			{
				ToolTip.SetIsOpen(subjectControl, true);
				ToolTip.SetIsOpen(issuerControl, false);
			}
		}

		public void HideTooltips()
		{
			ToolTip.SetIsOpen(subjectControl, false);
			ToolTip.SetIsOpen(issuerControl, false);
		}
	}
}
