/*
 * Builds a report from a saved layout and shows it in a preview window when the button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using VelteRel.Wpf.ReportDesingerClass;
using DevExpress.Xpf.Core;

namespace VelteRel.Wpf
{
	/// <summary>
	/// Interaction logic for ReportDesinger.xaml
	/// </summary>
	public partial class ReportDesinger : Window
	{
		public ReportDesinger ( )
		{
			InitializeComponent ( );
		}

		private void button_Click ( object sender, RoutedEventArgs e )
		{
			#region Rapor Ayarları

			XtraReport xrgyk = new XtraReport ( );
			var model = new FaturaDesingerModelCollection ( );
			var urunler = new ReportData ( );
			model.Add ( urunler );
			// The layout is loaded by a relative path, so it resolves against the working
			// directory.
			xrgyk.LoadLayout ( "test1.repx" );
			xrgyk.DataSource = model;
			// DataMember binds the detail rows to the FaturaUruns collection of the single model
			// item.
			xrgyk.DataMember = "FaturaUruns";

			XtraReportPreviewModel xrpm = new XtraReportPreviewModel ( xrgyk );

			// CreateDocument generates the pages before the preview window opens.
			xrgyk.CreateDocument ( );
			var xrp = new DocumentPreviewWindow ( );
			xrp.Model = xrpm;
			xrp.Show ( );


			#endregion
		}

	}
}
