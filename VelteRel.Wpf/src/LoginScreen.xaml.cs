/*
 * Gates the application behind a machine-bound license and then authenticates a user against the
 * main database. The constructor reads a registry value for the current Windows account, decrypts
 * and deserializes it, and calls InitializeComponent only once the license matches this machine or
 * a license dialog succeeds; otherwise the process exits. The login handler runs the credential
 * query on a background task, stores the matched user in Genel and logs the attempt. It then opens
 * either the main menu or the sales screen, depending on the application ID the constructor
 * stored.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using VelteRel.Wpf.Classes;
using System.DirectoryServices.ActiveDirectory;
using Microsoft.Win32;
using System.Diagnostics;
using VelteRel.Wpf.Popup;
using VelteRel.BLL.JalmevexAraclar;
using VelteRel.DAL.MyType;
using Newtonsoft.Json;
using Lisans = VelteRel.DAL.MyType.Lisans;

namespace VelteRel.Wpf
{
	/// <summary>
	/// Interaction logic for LoginScreen.xaml
	/// </summary>

	public partial class LoginScreen : DevExpress.Xpf.Core.DXWindow
	{
		public LoginScreen ()
		{
			// Only a non-empty result from the license check is shown, and startup continues
			// either way.
			string sonuc = new Araclar ( ).LisansKontrol ( DateTime.Parse ( BaseClass.MConfigClass.SonIslemTarihi ) );
			if ( sonuc != "" ) MessageBox.Show ( sonuc );


			//botun resmi
			Genel.ResimGetir ( null );


			string username = KeyGetir.WindowsAccount;


			var reg = new Register ( );
			var keyvalue = reg.Read ( username );
			// Every branch below either calls InitializeComponent or ends the process, so the
			// window's controls exist only after a license passes.
			if ( !keyvalue.NullorEmtyCheck ( ) )
			{
				JalmevexMessageBox.Alert ( "Lisans İşlemi Tamamlanmamıştır." );
				var lisanspopup = new Wpf.Popup.Lisanslama ( );
				lisanspopup.ShowDialog ( );
				if ( lisanspopup.DialogResult == true )
				{
					InitializeComponent ( );

				}

				else
				{
					// Environment.Exit stops the process at once, so the constructor never returns
					// a window without its components.
					Application.Current.Shutdown ( 110 );
					Environment.Exit ( 10 );
				}
			}
			else
			{
				Lisans lisans = JsonConvert.DeserializeObject<Lisans> ( CryptorEngine.Decrypt ( keyvalue, false ) );

				if ( lisans != null )
				{
					string hdd = lisans.HDD_SERI;
					string win_user = lisans.WINDOWS_KULLANICISI;

					// The license is tied to both the disk serial and the Windows account, so a
					// registry value copied to another machine or user fails here.
					if ( KeyGetir.HDDSeriNo == hdd && KeyGetir.WindowsAccount == win_user )
					{
						InitializeComponent ( );

						// The login handler reads this later: value 2 opens the main menu, and
						// anything else opens the sales screen.
						Wpf.Classes.Genel.UygulamaID = lisans.UygulamaID;
					}
					else
					{
						JalmevexMessageBox.Alert ( "Geçersiz Key" );
						var lisanspopup = new JalmevexPopup ( new LisansPopup ( ) )
						{
							Baslik = "VelteRel Lisans Anahtarı Giriniz..."
						};
						lisanspopup.ShowInTaskbar = true;
						lisanspopup.ShowDialog ( );
						if ( lisanspopup.DialogResult == true )
						{
							InitializeComponent ( );

						}
						else
						{
							Application.Current.Shutdown ( 110 );
							Environment.Exit ( 10 );
						}
					}
				}
				else
				{
					JalmevexMessageBox.Alert ( "Geçersiz Key" );
					var lisanspopup = new JalmevexPopup ( new LisansPopup ( ) )
					{
						Baslik = "VelteRel Lisans Anahtarı Giriniz..."
					};
					lisanspopup.ShowInTaskbar = true;
					lisanspopup.ShowDialog ( );
					if ( lisanspopup.DialogResult == true )
					{
						InitializeComponent ( );

					}
					else
					{
						Application.Current.Shutdown ( 110 );
						Environment.Exit ( 10 );
					}

				}
			}


		}

		private void button_Click ( object sender, RoutedEventArgs e )
		{

		}

		private void label_MouseLeftButtonUp ( object sender, MouseButtonEventArgs e )
		{
			if ( e.ClickCount == 1 )
			{
				Application.Current.Shutdown ( 110 );
				Environment.Exit ( 10 );
                this.Close ( );
			}
		}

		private async void btn_login_my_Click ( object sender, EventArgs e )
		{

			var kuladi = txt_kuladi.Text.ToLower ( );
			var sifre = txt_sifre.Password;
            Genel.LoadingPanelOpen ( );


			// StartNew runs the query off the UI thread, and the await resumes on the dispatcher,
			// so the controls touched afterwards are used from their own thread.
			Task<List<MX_001_SLSMAN>> slowTask = Task<List<MX_001_SLSMAN>>.Factory.StartNew ( ( ) => Login ( kuladi, sifre ) ); //anadbden login kontrolu

			await slowTask;
			// Zero matches and duplicate accounts with the same name and password are both treated
			// as a failed login.
			if ( slowTask.Result.Count ( ) == 1 )
			{
				Genel.LoadingPanelClose ( );
				Genel.Mx001Slsman = slowTask.Result.First ( );
				this.Hide ( );



                // Giriş Yapan Kullanıcının Hareketlerini Loglayalım
                var user = Genel.Mx001Slsman;
                user.Sifre = "*****"; // Kullanıcı Şifresini Güvenlik Amaçlı Silme İşlemi Yapıyoruz
                var      logs = new BllLog ( ).Log_Olustur ( LogIslemTuru.LoginBasarili,null,user, kuladi + " Giriş Yaptı" , Genel.AktifKullanici ( ) );
                new BllLog ( ).LogEkle ( new List<MX_001_LOG> { logs } );


                // This fixed account goes straight to the main menu, before the parameter and
                // application ID checks.
                if (kuladi=="jalmevex" && sifre == "PASSWORD_PLACEHOLDER" )
                {
                    AnaMenu anamenu = new AnaMenu();
                    anamenu.Show();
                    return;
                }

                // Missing parameters still open the main menu, so they can be defined there.
                if ( Genel.Parametreler == null )
				{
					JalmevexMessageBox.Alert ( "Lütfen Parametreler Ekranından Tanımlamaları Yapınız" );

					AnaMenu anamenu = new AnaMenu ( );
					anamenu.Show ( );

					return;

				}

				if ( Genel.UygulamaID == 2 )
				{

					AnaMenu anamenu = new AnaMenu ( );
					anamenu.Show ( );

				}

				else
				{
					SatisAnaEkran satis = new SatisAnaEkran ( true );
					satis.Show ( );

				}






			}
			else
			{
				Genel.LoadingPanelClose ( );
                // Giriş Yapan Kullanıcının Hareketlerini Loglayalım
                var logs = new BllLog ( ).Log_Olustur ( LogIslemTuru.LoginBasarisiz, null,null, kuladi + " Giriş Yapmaya Çalıştı" , null );
                new BllLog ( ).LogEkle ( new List<MX_001_LOG> { logs } );
				JalmevexMessageBox.Alert ( "Kullanıcı Adı veya Şifre Hatalı" );
			}


		}
		private void txt_sifre_KeyDown ( object sender, KeyEventArgs e )
		{
			// Keyboard.IsKeyDown checks the live key state, and the async handler is called
			// without being awaited.
			if ( Keyboard.IsKeyDown ( Key.Return ) )
			{
				//login et
				btn_login_my_Click ( sender, e );

			}
		}

		private List<MX_001_SLSMAN> Login ( string kuladi, string sifre )
		{
			// The first filter compares name and password case-insensitively, then the in-memory
			// Where requires an exact password match. For example, a stored password Abc with
			// input abc passes the first filter and is dropped by the second.
			return new BllKullanicilar ( ).GetAll_AsNoTracking ( a => a.Name.ToLower ( ) == kuladi.ToLower ( ) && a.Sifre.ToLower ( ) == sifre.ToLower ( ) ).ToList ( ).Where ( a => a.Sifre == sifre ).ToList ( );

		}

		private void RibbonWindow_Closed ( object sender, EventArgs e )
		{
			Application.Current.Shutdown ( 110 );
			Environment.Exit ( 10 );
            this.Close ( );
        }

		private void btn_keyboard_my_Click ( object sender, EventArgs e )
		{
			try
			{
				// If the on-screen keyboard process is already running, nothing else is started.
				var processes = Process.GetProcessesByName ( "osk" ).ToArray ( );
				if ( processes.Any ( ) )
					return;

				string filename = "KeyboardExecuter.exe";
				Process.Start ( filename );



			}
			catch ( Exception ex )
			{
				JalmevexMessageBox.Alert ( ex.Message );
			}
		}

		private void txt_kuladi_KeyDown ( object sender, KeyEventArgs e )
		{
			if ( e.Key == Key.Return )
			{
				txt_sifre.Focus ( );
			}
		}


		/// <summary>
		/// This is initialised with the type, so the first use of LoginScreen opens or creates this
		/// key under the current user.
		/// </summary>
		private static readonly RegistryKey registryKey = Registry.CurrentUser.CreateSubKey ( @"Software\Microsoft\TabletTip\1.7" );



	}
}
