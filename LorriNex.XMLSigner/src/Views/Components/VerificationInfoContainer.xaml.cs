/*
 * Shows a certificate's issuer and subject, each with a tooltip. ShowCa and ShowCert each toggle
 * the tooltip on their own text block, and when they open it they close the other one.
 * HideTooltips closes both.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace LorriNex.XMLSigner.Views.Components
{
	public class VerificationInfoContainer : UserControl
	{
		private TextBlock issuerControl;
		private TextBlock subjectControl;

		public VerificationInfoContainer()
		{
			InitializeComponent();
			this.issuerControl = this.FindControl<TextBlock>("IssuerName");
			this.subjectControl = this.FindControl<TextBlock>("SubjectName");
		}

		private void InitializeComponent()
		{
			AvaloniaXamlLoader.Load(this);
		}

		public void ShowCa()
		{
			if (ToolTip.GetIsOpen(issuerControl))
			{
				ToolTip.SetIsOpen(issuerControl, false);
			}
			else
			{
				ToolTip.SetIsOpen(issuerControl, true);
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
