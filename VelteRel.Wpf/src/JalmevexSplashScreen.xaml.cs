using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf
{
	/// <summary>
	/// Interaction logic for JalmevexSplashScreen2.xaml
	/// </summary>
	public partial class JalmevexSplashScreen : Window
	{
		public JalmevexSplashScreen ( )
		{
			// Builds the XAML-defined content; named elements are null until this runs.
			InitializeComponent ( );
		}
	}
}
